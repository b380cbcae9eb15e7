namespace GTA.Environment
{
    internal static class ChatIcons
    {
        /// <summary>
        ///     Смайлик, который теряется при вставке из буфера обмена
        /// </summary>
        public const char HateSmile = '\u2639';

        /// <summary>
        ///     Простой символ вместо него (тот же смайлик в шрифте Wingdings)
        /// </summary>
        public const char HateSmileChar = 'L';
    }
}
