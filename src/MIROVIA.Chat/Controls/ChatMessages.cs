using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using LanteRex;
using System.Threading;

namespace MIROVIA.Chat.Controls
{
    public partial class ChatMessages : FlowLayoutPanel
    {
        #region consts
        #endregion

        #region fields
        GTAChatRoom _room;
        ChatFormatter _formatter;

        /// <summary>
        /// Завершился некий процесс изменяющий размер контола из-за которого мы хотим 
        /// автоматом подскролить окно в конец
        /// </summary>
        bool _toScrollToTheLast = false;
        #endregion

        #region events

        #endregion


        #region properties
        /// <summary>
        /// Changing the room moves the event subscriptions and rebuilds the list. The first child
        /// control is kept; every other message item is disposed.
        /// </summary>
        public GTAChatRoom Room {
            get { return _room; }
            set
            {
                // Если в комнате была - отписываемся от сообщений
                if (_room != null)
                {
                    _room.RecordsAdded -= _room_RecordAdded;
                    _room.RecordRemoved -= _room_RecordRemoved;
                }

                _room = value;

                // сохраняем первый элемент, если он был
                var firstElement = Controls.Count>0 ? Controls[0] : null;

                foreach (var item in Controls.OfType<ChatMessageItem>().Where(c => c != firstElement).ToList())
                    item.Dispose();
                Controls.Clear();

                // добавляем его обратно..
                if (firstElement!=null)
                {
                    Controls.Add(firstElement);
                }

                if (_room != null)
                {
                    _room.RecordsAdded += _room_RecordAdded;
                    _room.RecordRemoved += _room_RecordRemoved;

                    List<GTAChatRecord> list = null;
                    // The records are copied under the lock; the controls are built outside it.
                    lock (value.Records)
                    {
                        list = value.Records.Values.ToList();
                    }
                    // Existing records are rendered as if they had just been added.
                    _room_RecordAdded(value, list.ToArray());
                }
            }
        }


        public ChatFormatter Formatter
        {
            get { return _formatter; }
            set
            {
                _formatter = value;
                // Every existing item gets the new formatter and re-renders.
                this.Controls.OfType<ChatMessageItem>().ToList().ForEach(l => l.Formatter = value);
            }
        }

        bool _autoScrolling = false;

        /// <summary>
        /// Нужно ли автоматом скролить область сообщений в конец, 
        /// когда приходит новое сообщение
        /// </summary>
        public bool AutoScrolling
        {
            get { return _autoScrolling; }
            set
            {
                _autoScrolling = value;
            }
        }

        internal ContextMenuStrip TextOperations { get; set; }
        internal ContextMenuStrip MessageOperations { get; set; }


       

        #endregion

        #region ctor
        public ChatMessages()
        {
            InitializeComponent();

            AutoScrolling = true;

            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Setting Room to null unsubscribes from the room's events, so the room stops calling
            // into a disposed control.
            this.Disposed += (ss, dd) =>
            {
                this.Room = null;
            };

            // One menu serves both the text area and the header.
            TextOperations = MessageOperations = CMS_Operating;
            MI_Remove.Click += MI_Remove_Click;
            MI_Copy.Click += clipBoard;
            MI_Quote.Click += MI_Quote_Click;

            MI_Autoscroll.Click += (s, d) => { AutoScrolling = MI_Autoscroll.Checked; };
        }
        #endregion


        #region double buffering

        


        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED double-buffers all child painting, which reduces flicker while
                // many items are added.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        #endregion


        #region message processing

        /// <summary>
        /// Вызывающийся как из класса чата, так и из рекорда получившего
        /// сообщение что его удаляют
        /// </summary>
        private void _room_RecordAddedDelAction(GTAChatRoom s, GTAChatRecord[] d, bool isAdding)
        {
            try
            {
                if (isAdding)
                {
                    processAdd(d);
                }
                else
                {
                    foreach (var gtaChatRecord in d)
                    {
                        // т.к. это вызов из потока ИД, а не из интерфейса, то мы не делаем никаких индексных проверок
                        // компор машинально так пытается исправить ошибку что у нас некоторые контроллы мы удаляем при этом
                        // оставляя за собой их устаревшие индексы
                        var item = Controls.OfType<ChatMessageItem>().FirstOrDefault(i => i.Message.Id == gtaChatRecord.Id);
                        if (item!=null)
                        {
                            // The item is removed from Controls before it is disposed.
                            this.Controls.Remove(item);
                            item.Dispose();
                        }
                    }

                    this.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        // процесс добавления записей, что бы визуализировать их в чате
        void processAdd(GTAChatRecord[] messages)
        {
            var newMessages = getOrderedRecords(messages);
            
            // Layout is suspended for the whole batch; the finally block makes sure it always
            // resumes.
            SuspendLayout();
            try
            {
               
                // добавляем все то, что от нас требует Room
                Controls.AddRange(newMessages.Values.Cast<Control>().ToArray());

                fitControls(newMessages.Values);

                // пересортировываем все сообщения Room в соответствии с ParentTrees
                foreach (var item in newMessages)
                {
                    item.Value.BestFit();
                    // Keys ascend, so lower positions are placed first and later moves do not
                    // shift them.
                    Controls.SetChildIndex(item.Value, item.Key);
                }
            }
            finally
            {
                ResumeLayout(true);
            }

            var form = FindForm();

            if (form!=null)
            {
                // если окно не в обычном состоянии - запоминаем, что после его восстановления
                // область сообщений нужно прокрутить в конец (см. FormMaximized)
                _toScrollToTheLast = _toScrollToTheLast || form.WindowState != FormWindowState.Normal; 
            }
            if (AutoScrolling)
            {
                // применяем автоскроллинг к последнему добавленному сообщению, оно должно быть полностью расположено в ChatMessages
                if (newMessages.Count>0)
                {
                    // The last value has the highest position in room order.
                    ScrollControlIntoView(newMessages.Values.Last());
                }
            }
        }

        /// <summary>
        /// Конструируем новые контроллы и возвращаем их в отсортированном порядке
        /// </summary>
        SortedDictionary<int, ChatMessageItem> getOrderedRecords(IEnumerable<GTAChatRecord> messages)
        {
            // оптимизируем этот процесс: пройдя по комнате до тех пор, пока не найдет все новые элементы, то
            // прерываем процесс
            var indexPosition = 0;
            var set = new HashSet<GTAChatRecord>(messages);
            var result = new SortedDictionary<int, ChatMessageItem>();

            // Room must be set. indexPosition counts every room record, so each key equals that
            // record's position in SortedRecords: records found at positions 2 and 5 get keys 2
            // and 5. Records not in the room are never built.
            foreach (var item in Room.SortedRecords)
            {
                if (set.Contains(item))
                {
                    set.Remove(item);
                    // Keep this inset equal to the one in fitControls.
                    result.Add(indexPosition, new ChatMessageItem(item, this.Formatter)
                        {
                            Name = item.UID.ToString(),
                            Width= Width - 30,
                        });
                }

                indexPosition++;
                // With an empty input, the loop stops after the first record and returns an empty
                // result.
                if (!set.Any())
                {
                    break;
                }
            }
            return result;
        }

        public void FormMaximized()
        {
            // Scrolls to the item whose UID equals that of the room's maximum record.
            if (AutoScrolling && _toScrollToTheLast)
            {
                // Фишка в том что если мы сворачиваем окно, то при насыщенной переписке, остается вероятность
                // что ScrollControlIntoView считает неверно координаты и область прокручивается не вниз, или
                // вообще прокручивается не в том месте, где лежит последнее сообщение. В результате, при 
                // восстановлении окна, мы видим бардак.
                // Фикс предполагает что после свертывания-разварачивания последнее сообщение все всегда
                // расположено в самом низу, и информацию о факте свертывания сохраняем в _toScrollToTheLast
                // после разворачивания окна проверяем этот флаг, если он = 1, прокручиваем окно в конец
                var guid = Room.SortedRecords.Max.UID;
                ScrollControlIntoView(Controls.OfType<ChatMessageItem>().First(c => c.Message.UID == guid));
            }
            // The flag is cleared even when no scroll happens, so each restore acts at most once.
            _toScrollToTheLast = false;
        }

        #endregion

        #region event handlers
        private void _room_RecordAdded(GTAChatRoom s, GTAChatRecord[] d)
        {
            // Room events may arrive on other threads. BeginInvoke queues the work on the UI
            // thread without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<GTAChatRoom, GTAChatRecord[], bool>(_room_RecordAddedDelAction), s,
                            d, true);
            }
            else
            {
                _room_RecordAddedDelAction(s, d, true);
            }
        }

        /// <summary>
        /// A single removal is wrapped into an array so that it shares the add/remove path.
        /// </summary>
        private void _room_RecordRemoved(GTAChatRoom s, GTAChatRecord d)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<GTAChatRoom, GTAChatRecord[], bool>(_room_RecordAddedDelAction), s,
                            new GTAChatRecord[] { d }, false);
            }
            else
            {
                _room_RecordAddedDelAction(s, new GTAChatRecord[] { d } , false);
            }
        }
        public void BestFit()
        {
            SuspendLayout();
            fitControls(Controls.OfType<ChatMessageItem>());
            ResumeLayout(true);
        }

        void fitControls(IEnumerable<ChatMessageItem> controls)
        {
            foreach (var control in controls)
            {
                control.Width = Width - 30;
                control.BestFit();
            }
        }
        #endregion

        #region context menu


        void MI_Remove_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is set by the item's MouseDown. The control disappears only when the
                // room raises RecordRemoved.
                Room.RequestRemoveMsg((CMS_Operating.Tag as ChatMessageItem).Message.UID);
            }
            catch
            {
            }
        }

        void MI_Quote_Click(object sender, EventArgs e)
        {
            try
            {
                var txt = (CMS_Operating.Tag as ChatMessageItem).tbMessage.SelectedText;

                if (string.IsNullOrWhiteSpace(txt))
                {
                    txt = (CMS_Operating.Tag as ChatMessageItem).tbMessage.Text;
                }

                // URLs and entities are replaced before the quote is passed on.
                txt = Utils.ProcessText(txt);

                OnQuoting(CMS_Operating.Tag as ChatMessageItem, txt);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }


        void clipBoard(object sender, EventArgs e)
        {
            var txt = (CMS_Operating.Tag as ChatMessageItem).tbMessage.SelectedText;

            if (string.IsNullOrWhiteSpace(txt))
            {
                txt = (CMS_Operating.Tag as ChatMessageItem).tbMessage.Text;
            }

            txt = Utils.ProcessText(txt);

            // копируем тут, что бы избавиться от вылетов. Суть их в том что копирование в буфер хрен знает почему происходит возможно
            // около минуты. И если мы, скопировав в буфер что-то, быстро закроем программу - это приведет к появлению
            // ошибки, скроет факт реального копирования.
            ThreadPool.QueueUserWorkItem(o =>
                {
                    Thread.Sleep(200);
                    try
                    {
                        BeginInvoke(new Action<object>(copy), txt);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                });
                
        }

        void copy(object data)
        {
            try
            {
                // по каким-то причинам из буфера не вставляется смайлик, т.ч. заменим, что б вставить хрен знает что
                string text = (data as string).Replace(GTA.Environment.ChatIcons.HateSmile.ToString(),
                                                         GTA.Environment.ChatIcons.HateSmileChar.ToString());
                Clipboard.Clear();
                // copy=false means the data is not kept after the process exits. A busy clipboard
                // is retried 5 times at 200 ms intervals.
                Clipboard.SetDataObject(text, false, 5, 200);
            }
            catch (Exception)
            {
            }
            
        }
        #endregion

        #region events
        public event Action<ChatMessages, ChatMessageItem> SenderClicked;

        internal void OnSenderClicked(ChatMessageItem item)
        {
            if (SenderClicked != null)
            {
                SenderClicked(this, item);
            }
        }

        public event Action<ChatMessages, ChatMessageItem, string> Quoting;

        internal void OnQuoting(ChatMessageItem item, string qutingText)
        {
            if (Quoting!=null)
            {
                Quoting(this, item, qutingText);
            }
        }

        public event Action<ChatMessages, ChatMessageItem, string> LinkClicked;

        internal void OnLinkClicked(ChatMessageItem item, string linkText)
        {
            if (LinkClicked!=null)
            {
                LinkClicked(this, item, linkText);
            }
        }
        #endregion

        private void CMS_Operating_Opening(object sender, CancelEventArgs e)
        {
            // Syncs the check mark, because AutoScrolling also changes from outside the menu.
            MI_Autoscroll.Checked = AutoScrolling;
            var item = CMS_Operating.Tag as ChatMessageItem;

            if (MainForm.ChatClient!=null)
            {
                // Remove is enabled only for the user's own messages or in admin mode, and never
                // with no item. Without a ChatClient, the previous state stays.
                MI_Remove.Enabled = (item != null &&
                                     (item.Message.From == MainForm.ChatClient.Login || ChatFormatter.AdminsMode));
            }
        }

        public ToolStripMenuItem MiAutoscroll
        {
            get { return MI_Autoscroll; }
            set { MI_Autoscroll = value; }
        }
    }
}
