namespace MIROVIA.Chat
{
    /// <summary>
    ///     Тексты переподключения; к первым двум дописываются секунды до попытки
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// The trailing space separates these texts from the seconds appended to them.
        /// </summary>
        public const string ReconnectingButtonText = "Отменить переподключение ";
        public const string ReconnectingLabelText = "Повтор через ";
        public const string FailedReconnectionNotificationTitle = "Не удалось переподключиться к чату";
    }
}
