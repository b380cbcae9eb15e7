using System;
using System.Collections.Generic;

namespace LanteRex
{
    /// <summary>
    ///     Комната чата: её записи, отправка и удаление сообщений
    /// </summary>
    public class GTAChatRoom
    {
        private static readonly IComparer<GTAChatRecord> s_byTime = Comparer<GTAChatRecord>.Create((a, b) =>
            a.Time != b.Time ? a.Time.CompareTo(b.Time) : a.Id != b.Id ? a.Id.CompareTo(b.Id) : a.UID.CompareTo(b.UID));

        private readonly GTAChatClient _client;
        private readonly SortedSet<GTAChatRecord> _sorted = new SortedSet<GTAChatRecord>(s_byTime);

        public GTAChatRoom(GTAChatClient client, string roomName)
        {
            _client = client;
            RoomName = roomName;
            Records = new Dictionary<Guid, GTAChatRecord>();
        }

        public string RoomName { get; private set; }

        /// <summary>
        ///     Записи по UID; читать под lock (Records)
        /// </summary>
        public Dictionary<Guid, GTAChatRecord> Records { get; private set; }

        /// <summary>
        ///     Копия записей, упорядоченных по времени
        /// </summary>
        public SortedSet<GTAChatRecord> SortedRecords
        {
            get
            {
                lock (Records)
                    return new SortedSet<GTAChatRecord>(_sorted, s_byTime);
            }
        }

        public event Action<GTAChatRoom, GTAChatRecord[]> RecordsAdded;
        public event Action<GTAChatRoom, GTAChatRecord> RecordRemoved;

        public void SendFormatedMsg(string text)
        {
            _client.Request(c => c.Send(_client.Session, RoomName, text));
        }

        public void RequestRemoveMsg(Guid uid)
        {
            _client.Request(c => c.Remove(_client.Session, RoomName, uid));
        }

        /// <summary>
        ///     Загружает записи за период и добавляет те, которых ещё нет
        /// </summary>
        public void Synchronize(DateTime since, DateTime? to, int max)
        {
            Add(_client.Request(c => c.GetRecords(_client.Session, RoomName, since, to, max)));
        }

        internal void Add(IEnumerable<GTAChatRecord> records)
        {
            _client.Dispatch(() => add(records));
        }

        internal void Remove(Guid uid)
        {
            _client.Dispatch(() => remove(uid));
        }

        private void add(IEnumerable<GTAChatRecord> records)
        {
            var added = new List<GTAChatRecord>();
            lock (Records)
            {
                foreach (var record in records)
                {
                    if (Records.ContainsKey(record.UID))
                        continue;
                    Records.Add(record.UID, record);
                    _sorted.Add(record);
                    added.Add(record);
                }
            }
            if (added.Count > 0 && RecordsAdded != null)
                RecordsAdded(this, added.ToArray());
        }

        private void remove(Guid uid)
        {
            GTAChatRecord record;
            lock (Records)
            {
                if (!Records.TryGetValue(uid, out record))
                    return;
                Records.Remove(uid);
                _sorted.Remove(record);
            }
            if (RecordRemoved != null)
                RecordRemoved(this, record);
        }
    }
}
