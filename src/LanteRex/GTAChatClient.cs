using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using MIROVIA.Chat.Service.Contracts;

namespace LanteRex
{
    /// <summary>
    ///     Подключение к серверу чата: вход, комнаты и их записи
    /// </summary>
    public class GTAChatClient
    {
        /// <summary>
        ///     Сколько последних записей комнаты загружать при подключении
        /// </summary>
        private const int RecentRecords = 20;

        /// <summary>
        ///     Как часто спрашивать сервер об изменениях комнат, мс
        /// </summary>
        private const int PollInterval = 500;

        /// <summary>
        ///     Поток окна, создавшего клиента: там меняются записи комнат и приходят их события.
        ///     Под Mono у ещё не показанного элемента InvokeRequired ложно, и сам он вызов не перенесёт.
        /// </summary>
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private readonly Thread _thread = Thread.CurrentThread;

        private readonly object _sync = new object();
        private readonly List<GTAChatRoom> _rooms = new List<GTAChatRoom>();
        private ChannelFactory<IChatService> _factory;
        private Timer _poller;

        public GTAChatClient()
        {
            BackupServers = new string[0];
        }

        public string Login { get; set; }
        public string Password { get; set; }

        /// <summary>
        ///     Адрес сервера
        /// </summary>
        public string CurrentAddress { get; set; }

        public string[] BackupServers { get; set; }
        public bool Connected { get; private set; }
        public IChatService CurrentCommunicator { get; private set; }
        internal Guid Session { get; private set; }

        public string ClientVersion
        {
            get { return typeof(GTAChatClient).Assembly.GetName().Version.ToString(); }
        }

        public event Action<GTAChatRoom> RoomAdded;
        public event Action<GTAChatRoom> RoomRemoved;
        public event Action<bool> ConnectionStateChanged;

        /// <summary>
        ///     Входит на сервер CurrentAddress и открывает его комнаты
        /// </summary>
        public void Connect()
        {
            lock (_sync)
            {
                _factory = new ChannelFactory<IChatService>(new BasicHttpBinding(), CurrentAddress);
                CurrentCommunicator = _factory.CreateChannel();
                try
                {
                    Session = Request(c => c.Logon(Login, Password));
                    foreach (var name in Request(c => c.GetRooms(Session)))
                    {
                        var room = new GTAChatRoom(this, name);
                        _rooms.Add(room);
                        if (RoomAdded != null)
                            RoomAdded(room);
                        room.Synchronize(DateTime.UtcNow.AddDays(-1), null, RecentRecords);
                    }
                }
                catch (Exception)
                {
                    SafeDisconnect();
                    throw;
                }
                Connected = true;
                _poller = new Timer(poll, null, PollInterval, Timeout.Infinite);
            }
            if (ConnectionStateChanged != null)
                ConnectionStateChanged(true);
        }

        /// <summary>
        ///     Подключается к CurrentAddress, иначе к резервным серверам по очереди
        /// </summary>
        public void ConnectAllAvaliable()
        {
            var first = CurrentAddress;
            var errors = new List<Exception>();
            foreach (var address in new[] { first }.Concat(BackupServers).Distinct())
            {
                CurrentAddress = address;
                try
                {
                    Connect();
                    return;
                }
                catch (Exception e)
                {
                    errors.Add(e);
                }
            }
            CurrentAddress = first;
            throw new AggregateException("Ни один сервер чата не доступен", errors);
        }

        /// <summary>
        ///     Отключается, не выбрасывая исключений
        /// </summary>
        public void SafeDisconnect()
        {
            GTAChatRoom[] rooms;
            lock (_sync)
            {
                Connected = false;
                if (_poller != null)
                    _poller.Dispose();
                _poller = null;
                try
                {
                    Request(c => c.Logoff(Session));
                }
                catch (Exception)
                {
                }
                if (_factory != null)
                    _factory.Abort();
                rooms = _rooms.ToArray();
                _rooms.Clear();
            }
            foreach (var room in rooms)
                if (RoomRemoved != null)
                    RoomRemoved(room);
            if (ConnectionStateChanged != null)
                ConnectionStateChanged(false);
        }

        public ChatNewsContainer GetNews(string tiker)
        {
            return new ChatNewsContainer { Tiker = tiker, Headlines = Request(c => c.GetNews(tiker)) };
        }

        /// <summary>
        ///     Обращается к серверу из пула потоков: под Mono ответ на вызов с потока окна не доходит
        /// </summary>
        internal T Request<T>(Func<IChatService, T> request)
        {
            var communicator = CurrentCommunicator;
            return Task.Run(() => request(communicator)).GetAwaiter().GetResult();
        }

        internal void Request(Action<IChatService> request)
        {
            var communicator = CurrentCommunicator;
            Task.Run(() => request(communicator)).GetAwaiter().GetResult();
        }

        internal void Dispatch(Action action)
        {
            if (_context == null || Thread.CurrentThread == _thread)
                action();
            else
                _context.Post(state => action(), null);
        }

        /// <summary>
        ///     Переносит в комнаты то, что изменилось на сервере
        /// </summary>
        private void poll(object state)
        {
            lock (_sync)
            {
                if (!Connected)
                    return;
                try
                {
                    foreach (var update in CurrentCommunicator.GetUpdates(Session))
                    {
                        var room = _rooms.FirstOrDefault(r => r.RoomName == update.Room);
                        if (room == null)
                            continue;
                        room.Add(update.Added);
                        update.Removed.ForEach(room.Remove);
                    }
                }
                catch (Exception)
                {
                    // потерю связи замечает пинг главного окна
                }
                _poller.Change(PollInterval, Timeout.Infinite);
            }
        }
    }
}
