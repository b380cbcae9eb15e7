using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LanteRex;

namespace MIROVIA.Chat.Service.Contracts
{
    /// <summary>
    ///     Изменения одной комнаты
    /// </summary>
    [DataContract]
    public class ChatUpdate
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor, so lists missing from a message
        /// stay null on the receiving side.
        /// </summary>
        public ChatUpdate()
        {
            Added = new List<GTAChatRecord>();
            Removed = new List<Guid>();
        }

        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public List<GTAChatRecord> Added { get; set; }

        [DataMember]
        public List<Guid> Removed { get; set; }
    }
}
