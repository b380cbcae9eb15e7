using System;
using System.ServiceModel;
using LanteRex;
using MIROVIA.Chat.Service.Contracts.News;

namespace MIROVIA.Chat.Service.Contracts
{
    /// <summary>
    ///     Служба чата. Клиент узнаёт о новых и удалённых записях, спрашивая GetUpdates.
    /// </summary>
    [ServiceContract]
    public interface IChatService
    {
        /// <summary>
        ///     Вход. Неверный логин или пароль - FaultException&lt;LogonFault&gt; с причиной.
        /// </summary>
        [OperationContract, FaultContract(typeof(LogonFault))]
        Guid Logon(string login, string password);

        /// <summary>
        /// Every call that takes a session expects the Guid returned by Logon.
        /// </summary>
        [OperationContract]
        void Logoff(Guid session);

        [OperationContract]
        void Ping();

        [OperationContract]
        string[] GetRooms(Guid session);

        /// <summary>
        ///     Последние max записей комнаты со временем от since до to (UTC).
        /// </summary>
        [OperationContract]
        GTAChatRecord[] GetRecords(Guid session, string room, DateTime since, DateTime? to, int max);

        /// <summary>
        ///     Что добавилось и удалилось в комнатах с прошлого вызова.
        /// </summary>
        [OperationContract]
        ChatUpdate[] GetUpdates(Guid session);

        [OperationContract]
        void Send(Guid session, string room, string text);

        [OperationContract]
        void Remove(Guid session, string room, Guid uid);

        /// <summary>
        /// GetNews takes no session, so news can be fetched without logging on.
        /// </summary>
        [OperationContract]
        ChatNewsHeadline[] GetNews(string tiker);
    }
}
