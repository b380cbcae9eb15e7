using System.Runtime.Serialization;

namespace MIROVIA.Chat.Service.Contracts
{
    /// <summary>
    ///     Причина отказа во входе
    /// </summary>
    [DataContract]
    public class LogonFault
    {
        [DataMember]
        public string Message { get; set; }
    }
}
