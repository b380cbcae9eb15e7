using System;
using System.Runtime.Serialization;

namespace LanteRex
{
    /// <summary>
    ///     Запись (сообщение) комнаты чата
    /// </summary>
    [DataContract]
    public class GTAChatRecord
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public Guid UID { get; set; }

        [DataMember]
        public string From { get; set; }

        /// <summary>
        ///     Время сервера, UTC
        /// </summary>
        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public string Text { get; set; }
    }
}
