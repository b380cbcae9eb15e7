namespace MIROVIA.Chat.Properties
{
    /// <summary>
    ///     Тексты кнопки и метки подключения
    /// </summary>
    internal static class Strings
    {
        public const string Connect = "Подключить";
        public const string Disconnect = "Отключить";
        public const string Connected = "Подключен";
        public const string Disconnected = "Не подключен";
        public const string DueTo = "(!) ";
    }
}
