using MIROVIA.Chat.Service.Contracts.News;

namespace LanteRex
{
    /// <summary>
    ///     Новости одного тикера
    /// </summary>
    public class ChatNewsContainer
    {
        public string Tiker { get; set; }

        public ChatNewsHeadline[] Headlines { get; set; }
    }
}
