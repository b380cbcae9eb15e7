namespace MIROVIA.Chat.Properties
{
    internal static class Constants
    {
        /// <summary>
        ///     Метка вместо ссылки или смайлика в копируемом и цитируемом тексте
        /// </summary>
        public const string ReplaceMark = "[...]";
    }
}
