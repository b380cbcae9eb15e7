using System;
using System.Runtime.Serialization;

namespace MIROVIA.Chat.Service.Contracts.News
{
    /// <summary>
    ///     Заголовок новости с полным текстом
    /// </summary>
    [DataContract]
    public class ChatNewsHeadline
    {
        /// <summary>
        /// ToLocalTime treats a Time of Unspecified kind as UTC when it is shown.
        /// </summary>
        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string FullText { get; set; }
    }
}
