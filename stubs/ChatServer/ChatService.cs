using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using LanteRex;
using MIROVIA.Chat.Service.Contracts;
using MIROVIA.Chat.Service.Contracts.News;

namespace ChatServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ChatService : IChatService
    {
        private class Session
        {
            public string Login;
            public readonly Dictionary<string, ChatUpdate> Pending = new Dictionary<string, ChatUpdate>();
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _accounts = new Dictionary<string, string>();
        private readonly Dictionary<string, List<GTAChatRecord>> _rooms = new Dictionary<string, List<GTAChatRecord>>();
        private readonly Dictionary<Guid, Session> _sessions = new Dictionary<Guid, Session>();
        private readonly string _newsFile;
        private long _lastId;

        public ChatService(string configFile, string newsFile)
        {
            _newsFile = newsFile;
            foreach (var line in File.ReadAllLines(configFile).Where(l => l.Trim() != "" && !l.StartsWith("#")))
            {
                var parts = line.Split(new[] { ' ' }, 3);
                if (parts[0] == "address")
                    Address = parts[1];
                else if (parts[0] == "account")
                    _accounts[parts[1]] = parts[2];
                else if (parts[0] == "room")
                    _rooms[line.Substring(5).Trim()] = new List<GTAChatRecord>();
            }
        }

        public string Address { get; private set; }

        public Guid Logon(string login, string password)
        {
            string expected;
            if (login == null || !_accounts.TryGetValue(login, out expected))
                throw logonFault(string.Format("Пользователь {0} не зарегистрирован", login));
            if (expected != password)
                throw logonFault("Неверный пароль");
            var id = Guid.NewGuid();
            lock (_sync)
                _sessions[id] = new Session { Login = login };
            Console.WriteLine("{0} logged on", login);
            return id;
        }

        public void Logoff(Guid session)
        {
            lock (_sync)
                _sessions.Remove(session);
        }

        public void Ping()
        {
        }

        public string[] GetRooms(Guid session)
        {
            lock (_sync)
            {
                find(session);
                return _rooms.Keys.ToArray();
            }
        }

        public GTAChatRecord[] GetRecords(Guid session, string room, DateTime since, DateTime? to, int max)
        {
            since = since.ToUniversalTime();
            lock (_sync)
            {
                find(session);
                var span = records(room).Where(r => r.Time >= since && (to == null || r.Time <= to.Value.ToUniversalTime())).ToList();
                return span.Skip(Math.Max(0, span.Count - max)).ToArray();
            }
        }

        public ChatUpdate[] GetUpdates(Guid session)
        {
            lock (_sync)
            {
                var pending = find(session).Pending;
                var updates = pending.Values.ToArray();
                pending.Clear();
                return updates;
            }
        }

        public void Send(Guid session, string room, string text)
        {
            lock (_sync)
            {
                var record = new GTAChatRecord { Id = ++_lastId, UID = Guid.NewGuid(), From = find(session).Login, Time = DateTime.UtcNow, Text = text };
                records(room).Add(record);
                foreach (var s in _sessions.Values)
                    pending(s, room).Added.Add(record);
            }
        }

        public void Remove(Guid session, string room, Guid uid)
        {
            lock (_sync)
            {
                find(session);
                if (records(room).RemoveAll(r => r.UID == uid) == 0)
                    return;
                foreach (var s in _sessions.Values)
                    pending(s, room).Removed.Add(uid);
            }
        }

        /// <summary>
        ///     Строки news.txt: тикер, время (UTC), заголовок, текст - через табуляцию
        /// </summary>
        public ChatNewsHeadline[] GetNews(string tiker)
        {
            return File.ReadAllLines(_newsFile)
                .Select(l => l.Split('\t'))
                .Where(p => p.Length == 4 && string.Equals(p[0], tiker, StringComparison.OrdinalIgnoreCase))
                .Select(p => new ChatNewsHeadline
                {
                    Time = DateTime.Parse(p[1], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal),
                    Title = p[2],
                    FullText = p[3]
                })
                .ToArray();
        }

        private static FaultException<LogonFault> logonFault(string message)
        {
            return new FaultException<LogonFault>(new LogonFault { Message = message }, message);
        }

        private Session find(Guid session)
        {
            Session s;
            if (!_sessions.TryGetValue(session, out s))
                throw new FaultException("Сессия не найдена: войдите снова");
            return s;
        }

        private List<GTAChatRecord> records(string room)
        {
            List<GTAChatRecord> list;
            if (room == null || !_rooms.TryGetValue(room, out list))
                throw new FaultException(string.Format("Комнаты {0} нет", room));
            return list;
        }

        private static ChatUpdate pending(Session session, string room)
        {
            ChatUpdate update;
            if (!session.Pending.TryGetValue(room, out update))
                session.Pending[room] = update = new ChatUpdate { Room = room };
            return update;
        }
    }
}
