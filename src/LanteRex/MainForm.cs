/*
 * Main chat window that loads saved settings, holds the chat client connection and shows each
 * joined room as a tab that can be detached into its own window. The client's room and connection
 * events are moved onto the UI thread with BeginInvoke and keep the shared static room dictionary
 * in step with the tabs. A five-second one-shot timer pings the server and, on failure, switches
 * the connection state object to Reconnecting and runs it. The "Таскер" label is dragged onto
 * other windows to register them in a static list that SetTiker later passes to the helper. On
 * closing, the window geometry, credentials, detached room windows and server addresses are
 * written back to the settings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using GTFramework.Helpers;
using NLog;
using MIROVIA.Chat;
using MIROVIA.Chat.Controls;
using MIROVIA.Chat.Controls.News;
using MIROVIA.Chat.Properties;
using MIROVIA.Chat.Service.Contracts;
using LanteRex.States;
using LanteRex;


namespace LanteRex
{
    /// <summary>
    /// Client, settings, rooms and linked windows are held in static members, so they are shared by
    /// every MainForm and are reachable through MainFormInstance, which the constructor sets.
    /// </summary>
    public class MainForm : ChatRoomForm
    {

        #region Fields

        /// <summary>
        /// Filled from the MEF directory catalog in the constructor; AllowDefault leaves it null
        /// when no export of IExtension is found, and the constructor then disposes the menu
        /// separator instead of adding the extension's item.
        /// </summary>
        [System.ComponentModel.Composition.Import(typeof(IExtension), AllowDefault = true)]
        private IExtension _adminExtension;

        /// <summary>
        ///     Логгер
        /// </summary>
        private readonly NLog.Logger _logger;

        /// <summary>
        /// Maps each joined room to its control. Entries are added in client_RoomAdded and removed
        /// in client_RoomRemoved, both on the UI thread, and the entries stay here after a tab is
        /// detached into a SimpleForm.
        /// </summary>
        private static readonly Dictionary<GTAChatRoom, ChatRoomControl> s_rooms = new Dictionary<GTAChatRoom, ChatRoomControl>();

        /// <summary>
        ///     Режим мигания
        /// </summary>
        private static bool s_enableFlashing;

        /// <summary>
        ///     Управляет таскерами. 
        /// </summary>
        private static readonly TikerHelper s_tikerHelper = new TikerHelper();

        /// <summary>
        ///     Наименования окон, которые способны принимать таскер.
        /// </summary>
        private static readonly List<string> s_avnames = new List<string>
        {
            Resources.AvalonWndName,
            Resources.AvalonWndName_OldCaption,
            Resources.LivenessTickerCaption,
            "NTIP Remote",
            "SPIKE Remote",
            "SPIKE Remote+",
            "SPIKE Explorer",
            "SPIKE Explorer+",
            "ЗАКАЗЧИК",
            "ИСПОЛНИТЕЛЬ",
            "КЛИЕНТ",
            "NTIP WS",
            "BeeWatch",
            "БВС",
            "ЗАВ",
            "ИТО",
            "АРМ АСБДВ",
            "Авторизация"
        };
        /// <summary>
        ///     Список установленных с помощью таскера окон.
        /// </summary>
        private static readonly List<TikerArgs> s_tikersList = new List<TikerArgs>();

        /// <summary>
        /// Catalog of every assembly in the executable's directory; it is kept in a field, so it
        /// lives as long as the form.
        /// </summary>
        private System.ComponentModel.Composition.Hosting.CompositionContainer _container;

        #endregion

        #region Properties

        /// <summary>
        ///     Подключение к чату
        /// </summary>
        public static GTAChatClient ChatClient { get; private set; }

        /// <summary>
        ///     Ссылка на экземпляр главного окна.
        /// </summary>
        public static MainForm MainFormInstance { get; private set; }

        /// <summary>
        ///     Настройки чата
        /// </summary>
        public static GT_ChatSettings ChatSettings { get; set; }

        /// <summary>
        ///     Режим мигания
        /// </summary>
        public static bool EnableFlashing
        {
            get { return s_enableFlashing; }
            set { s_enableFlashing = value; }
        }

        /// <summary>
        ///     Logged-in rooms
        /// </summary>
        public static Dictionary<GTAChatRoom, ChatRoomControl> Rooms
        {
            get { return s_rooms; }
        }

        public IExtension AdminExtension
        {
            get { return _adminExtension; }
            set { _adminExtension = value; }
        }

        /// <summary>
        /// Текущее состояние
        /// </summary>
        internal ConnectionStateObject CurrentState
        {
            // Assigning first stores the object and then redraws the button, label and tooltip.
            // When the setter runs on a non-UI thread, such as the pinger's thread-pool callback,
            // the redraw is posted with BeginInvoke.
            get { return _currentState; }
            set
            {
                _currentState = value;
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(displayCurrentState));
                }
                else
                {
                    displayCurrentState();
                }
            }
        }

        public static MIROVIA.Chat.Controls.News.NewsForm NewsFormInstance { get;  private set; }

        #endregion

        #region ControlHelpers

        /// <summary>
        /// Выводит отображение подключения
        /// </summary>
        private void displayCurrentState()
        {
            // Expects _currentState to be set; the Load handler assigns Disconnected before
            // anything else reads it.
            bConnect.Text = _currentState.ButtonText;
            lInfo.Text = _currentState.LabelText;
            ttInfo.SetToolTip(lInfo, _currentState.ToolTipText);
        }

        #endregion

        /// <summary>
        ///     Конструктор.
        /// </summary>
        public MainForm()
        {
            // Settings are loaded before InitializeComponent so the fields filled from them later
            // exist. Composition runs after it because the extension's item is added to tsmiMain,
            // which only exists once the designer code has run.
            this._logger = NLog.LogManager.GetCurrentClassLogger();

            ChatClient = new GTAChatClient();

            ChatSettings = GT_ChatSettings.LoadChatSettings(typeof (GT_ChatSettings).Name);
            GTFramework.Settings.Default = ChatSettings;
            ChatClient.CurrentAddress = ChatSettings.CurrentAddress;
            // A null backup list becomes an empty array, so the client never receives null.
            ChatClient.BackupServers = ChatSettings.BackupServers ?? new string[0];
            ChatSettings.Formater.Save();

            InitializeComponent();

            _container = new System.ComponentModel.Composition.Hosting.CompositionContainer(
                new System.ComponentModel.Composition.Hosting.DirectoryCatalog(System.IO.Path.GetDirectoryName(typeof(MainForm).Assembly.Location)));
            System.ComponentModel.Composition.AttributedModelServices.ComposeParts(_container, this);
            
            // With no extension the separator is disposed, which also removes it from the menu and
            // leaves no trailing divider before "Новости".
            if(_adminExtension!=null)
                tsmiMain.DropDownItems.Add(this._adminExtension.GetMainMenuItem());
            else
                tssMainSeparator.Dispose();



            MainFormInstance = this;

            EnableFlashing = ChatSettings.Flashing;
            tsmiFlashing.Checked = ChatSettings.Flashing;
            tsmiAutoConnect.Checked = ChatSettings.AutoConnect;

            tbLogin.Text = ChatSettings.Login;
            tbPass.Text = ChatSettings.Password;
            
            

            NewsFormInstance = new NewsForm {SuppressClose = true};

            // The same stored credentials go to the text boxes and the client; Connect_Click later
            // reloads them from the boxes in case the user edited them.
            ChatClient.Login = tbLogin.Text;
            ChatClient.Password = tbPass.Text;

            ChatClient.RoomAdded += client_RoomAdded;
            ChatClient.RoomRemoved += client_RoomRemoved;
            ChatClient.ConnectionStateChanged += this.Communicator_ConnStateChanged;

            #region apply from settings

            // A saved location is applied only when both coordinates are positive. For example,
            // (0, 120) or (-800, 50) is ignored and the designer's start position is kept.
            if (ChatSettings.MainFormLocation.X > 0 && ChatSettings.MainFormLocation.Y > 0)
                Location = ChatSettings.MainFormLocation;

            if (ChatSettings.MainFormSize.Width > 0 && ChatSettings.MainFormSize.Height > 0)
                Size = ChatSettings.MainFormSize;

            #endregion

            Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);

            // AutoReset is off and the handler restarts the timer in its finally block, so each
            // ping begins five seconds after the previous one ends and two pings never overlap.
            pinger = new System.Timers.Timer(5000d) {AutoReset = false};
            pinger.Elapsed+=new ElapsedEventHandler(pinger_Elapsed);

            pinger.Start();
        }

        private System.Timers.Timer pinger;
        private System.ComponentModel.IContainer components;
        private MenuStrip mmMain;
        private Panel pHeader;
        private Label lPass;
        private Label lLogin;
        private ToolStripMenuItem tsmiMain;
        private ToolStripMenuItem tsmiConnect;
        private ContextMenuStrip cmsRoomsMenu;
        private ToolStripMenuItem открепитьКомнатуToolStripMenuItem;
        internal TabControl tcRooms;
        private ToolStripMenuItem tsmiFlashing;
        private ToolStripMenuItem tsmiAdminMode;
        private Label lTlink;
        private ContextMenuStrip cmsLinkedWindows;
        private ToolStripMenuItem tsmiAutoConnect;
        private ToolStripMenuItem настройкиToolStripMenuItem;
        private ToolTip ttInfo;
        private ToolStripMenuItem toolStripMenuItem2;
        private MIROVIA.Chat.Controls.TabController tcController;
        private ToolStripSeparator tssMainSeparator;
        private System.Windows.Forms.Timer tConnectionCheck;
        private Button bConnect;
        private TextBox tbPass;
        private TextBox tbLogin;
        private Label lInfo;
        internal NotifyIcon notifyIcon1;
        private ToolStripMenuItem новостиToolStripMenuItem;

        #region Communicator event handlers

        /// <summary>
        ///     Проверка связи с сервером, при ошибке - переподключение
        /// </summary>
        private void pinger_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread. Ping is attempted only while connected; any exception
            // drops the connection and starts the Reconnecting state. The finally block restarts
            // the timer whatever happens, and a Start after FormClosing has disposed it throws
            // ObjectDisposedException.
            try
            {
                if (ChatClient.Connected)
                    ChatClient.CurrentCommunicator.Ping();
            }
            catch (Exception)
            {
                ChatClient.SafeDisconnect();

                CurrentState = new Reconnecting();

                CurrentState.Execute();
            }
            finally
            {
                pinger.Start();
            }
        }

        /// <summary>
        ///     В зависимости от состояния подключения возможность отправлять сооббщения
        /// </summary>
        private void Communicator_ConnStateChanged(bool connected)
        {
            MethodInvoker ivkr = () =>
                {
                    // Enables or disables the message box of every room, detached ones included,
                    // because all of them are in s_rooms; ToArray iterates a snapshot of the
                    // values.
                    foreach (var r in s_rooms.Values.ToArray())
                        r.tbMessage.Enabled = connected;
                };

            if (this.InvokeRequired)
                this.BeginInvoke(ivkr);
            else
                ivkr.Invoke();
        }

        /// <summary>
        ///     Обработчик закрытия комнаты
        /// </summary>
        private void client_RoomRemoved(GTAChatRoom obj)
        {
            // Re-posts itself with the same room on the UI thread, so the dictionary and tabs are
            // only touched there.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<GTAChatRoom>(client_RoomRemoved), obj);
                return;
            }
            // Unknown rooms are ignored. A detached room's page belongs to a SimpleForm's tab
            // control, so the Contains check skips removal from tcRooms and only the dictionary
            // entry goes.
            if (!s_rooms.ContainsKey(obj))
                return;
            var rcc = s_rooms[obj];
            rcc.Enabled = false;
            if (tcRooms.TabPages.Contains(rcc.TabPageParent))
                tcRooms.TabPages.Remove(rcc.TabPageParent);
            s_rooms.Remove(obj);
        }

        /// <summary>
        ///     Обработчик добавления комнаты
        /// </summary>
        private void client_RoomAdded(GTAChatRoom obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<GTAChatRoom>(client_RoomAdded), obj);
                return;
            }

            // The page is added with the room name as both key and text and then fetched by that
            // key. If two rooms have the same name, the indexer returns the first page with that
            // key.
            tcRooms.TabPages.Add(obj.RoomName, obj.RoomName);
            TabPage tp = tcRooms.TabPages[obj.RoomName];
            tp.BackColor = BackColor;
            tp.Enter += tpRoom_Enter;

            // Reuses a ChatRoomControl already on the page if one is there, otherwise builds a new
            // one filling the page.
            ChatRoomControl rc = tp.Controls.OfType<Control>().FirstOrDefault(c => c is ChatRoomControl) as ChatRoomControl
                                 ?? createNewRoom(tp);
            // Dictionary.Add throws ArgumentException when the same room object is added twice.
            s_rooms.Add(obj, rc);
            rc.Room = obj;
            tp.Text = obj.RoomName;

            OwnedRooms.Add(rc);

            // Runs last, after the control is bound to the room, because it may move the page into
            // its own window.
            applyFromSettings(obj, tp);
        }
        #endregion

        #region Methods

        private void applyFromSettings(GTAChatRoom obj, TabPage p)
        {
            // Looks up a saved detached window by room name. When found, the page is detached, the
            // saved geometry is applied and the entry is deleted, so a later room with the same
            // name stays docked.
            GT_ChatSettings.RoomWnd roomWnd = ChatSettings.Rooms.FirstOrDefault(r => r.RoomName == obj.RoomName);

            if (roomWnd != null)
            {
                SimpleForm sf = unRoom(p);
                roomWnd.Apply(sf);
                ChatSettings.Rooms.Remove(roomWnd);
            }
        }

        /// <summary>
        ///     Создает вкладку комнаты
        /// </summary>
        private ChatRoomControl createNewRoom(TabPage p)
        {
            // Setting Parent places the control on the page; Active starts false, and the colours
            // and padding are copied from the page.
            var rc = new ChatRoomControl
            {
                Parent = p,
                Active = false,
                Dock = DockStyle.Fill,
                BackColor = p.BackColor,
                Padding = p.Padding,
            };
            return rc;
        }

        /// <summary>
        ///     Показать/скрыть панель подключения
        /// </summary>
        private void showConnection_Click(object sender, EventArgs e)
        {
            // pHeader starts hidden in the designer, so the first click shows it and the menu text
            // changes to the "hide" resource.
            pHeader.Visible = !pHeader.Visible;
            tsmiConnect.Text = pHeader.Visible
                ? Resources.StrHide_Connection
                : Resources.StrShow_Connection;
        }

        /// <summary>
        ///     Подключиться/отключиться
        /// </summary>
        private void Connect_Click(object sender, EventArgs e)
        {
            // Credentials are taken from the text boxes at click time, then the current state
            // object performs its step, whichever action that state stands for.
            ChatFormatter.ChatLogin = tbLogin.Text;
            ChatClient.Login = tbLogin.Text;
            ChatClient.Password = tbPass.Text;

            CurrentState.Execute();
        }

        /// <summary>
        ///     открылось
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Text = Resources.FormHeading;
            // The news window's saved geometry is stored as a room entry under the chat room name
            // resource and is applied here. The entry is not removed, unlike room entries in
            // applyFromSettings.
            GT_ChatSettings.RoomWnd rw = ChatSettings.Rooms.Find(r => r.RoomName == Resources.ChatRoomNameString);
            if (rw != null)
                rw.Apply(NewsFormInstance);
            CurrentState = new Disconnected();
            // Auto-connect needs the flag plus a non-empty saved login and password. A two-second
            // sleep runs off the UI thread, and the continuation is scheduled on the UI
            // synchronization context so Connect_Click can touch controls.
            if (ChatSettings.AutoConnect && !string.IsNullOrEmpty(ChatSettings.Login) && !string.IsNullOrEmpty(ChatSettings.Password))
                Task.Factory.StartNew(() => Thread.Sleep(TimeSpan.FromSeconds(2))).ContinueWith(initialConnect, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void initialConnect(Task t)
        {
            try
            {
                // Exceptions from the automatic connect are logged as a warning instead of
                // reaching the UI thread's unhandled exception handler.
                Connect_Click(null, null);
            }
            catch (Exception ex)
            {
                _logger.WarnException("Не авторизован", ex);
            }
        }



        /// <summary>
        ///     вызывает контекстное меню комнат
        /// </summary>
        private void tabControl1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            cmsRoomsMenu.Show(tcRooms, e.Location);
        }

        /// <summary>
        ///     Возвращает индекс текущей вкладки по ее координатам
        /// </summary>
        private TabPage GetTabByLocation(Point location)
        {
            // i holds the tab count and j walks the pages. The comparisons are strict, so a point
            // on a tab's border misses it: with a tab rect from x = 0 to 60, x = 60 returns no
            // page. Null is returned when no tab is hit.
            for (int i = tcRooms.TabPages.Count, j = 0; j < i; j++)
            {
                Rectangle tr = tcRooms.GetTabRect(j);
                if (tr.Bottom > location.Y && tr.Top < location.Y && tr.Left < location.X && tr.Right > location.X)
                    return tcRooms.TabPages[j];
            }
            return null;
        }

        private SimpleForm unRoom(TabPage page)
        {
            // Adding the page to the SimpleForm's tab control moves it out of tcRooms, since a
            // control has one parent. The message width is set after Show so the new window
            // already has its size.
            var f = new SimpleForm {BackColor = BackColor};
            f.tcRooms.TabPages.Add(page);
            f.Show();
            setMsgWidth(page);
            return f;
        }

        private void setMsgWidth(TabPage page)
        {
            // Assumes the page's first control is a ChatRoomControl.
            var rc = page.Controls[0] as ChatRoomControl;
            rc.SetMessagesWidth();
        }

        /// <summary>
        ///     Перенос вкладки из контекстного меню таба комнаты
        /// </summary>
        private void открепитьКомнатуToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tag holds the page that was under the last mouse press on the tab strip.
            if (!(cmsRoomsMenu.Tag is TabPage)) return;

            unRoom(cmsRoomsMenu.Tag as TabPage);
        }


        #endregion

        /// <summary>
        ///     Режим админа
        /// </summary>
        private void режимАдминаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChatFormatter.AdminsMode = tsmiAdminMode.Checked;
        }

        /// <summary>
        ///     Мигание
        /// </summary>
        private void мигатьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The static flag and the saved setting are updated together; the null check protects
            // the settings write.
            EnableFlashing = tsmiFlashing.Checked;
            if (ChatSettings != null)
                ChatSettings.Flashing = EnableFlashing;
        }

        #region Drags.

        /// <summary>
        ///     Корректировка курсора при наведении
        /// </summary>
        private void lTlink_MouseUp(object sender, MouseEventArgs e)
        {
            // Dropping the drag restores the cursor. The release point is converted to screen
            // coordinates and TikerArgs builds the target window from it. A window whose pointer
            // is already in the list is ignored.
            Cursor = Cursors.Default;
            if (e.Button == MouseButtons.Left)
            {
                Point pt = lTlink.PointToScreen(e.Location);

                TikerArgs ta = new TikerArgs(pt);

                if (s_tikersList.Any(z => ta.WindowPtr == z.WindowPtr))
                    return;
                string c = ta.WindowCaption;
                // A caption is accepted if it contains any known name, or if it is non-empty and
                // already all uppercase: "NTIP WS Main" and "REPORT" pass, while "Notepad" fails.
                // Only Default-kind windows with a non-empty caption can be rejected, so an empty
                // caption is always added.
                bool acceptsTiker = s_avnames.Any(d => c.Contains(d)) || (c != "")&&c.ToUpper().Equals(c);
                if (ta.WindowKind == LinkedWindowType.Default && !acceptsTiker && !String.IsNullOrEmpty(c))
                {
                    MessageBox.Show(string.Format(
                        Resources.Str_CannotSetTiker,
                        c,
                        pt.X,
                        pt.Y),
                                    Resources.AttentionStr,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    return;
                }

                s_tikersList.Add(ta);

            }
        }


        public static void SetTiker(string tiker)
        {
            // Hands all linked windows and the text to the helper; the list lives in a static
            // field, so this works without a form instance.
            s_tikerHelper.SetTikers(s_tikersList, tiker);
        }

        private void cmsLinkedWindows_Opening(object sender, CancelEventArgs e)
        {

            // The menu is rebuilt on every opening from a snapshot of the list, each item tagged
            // with its TikerArgs.
            cmsLinkedWindows.Items.Clear();
            foreach (var p in s_tikersList.ToArray())
                cmsLinkedWindows.Items.Add(new ToolStripMenuItem(p.WindowCaption) { Tag = p });
        }

        private void lTlink_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Cursor = Cursors.Cross;
        }

        #endregion

        /// <summary>
        /// The pinger is disposed first so no reconnect starts during shutdown. Then settings are
        /// filled and saved, and the client is disconnected last.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region save into settings

            pinger.Dispose();
            ChatSettings.Formater = new SettingsWraper();
            ChatSettings.Login = tbLogin.Text;
            ChatSettings.Password = tbPass.Text;
            ChatSettings.MainFormSize = Size;
            ChatSettings.MainFormLocation = Location;
            // Only rooms whose control no longer sits on the main form are saved, with their
            // windows, and the news window entry is appended; docked rooms are not stored.
            ChatSettings.Rooms = s_rooms.Values
                .Where(r => r.ParentForm != MainFormInstance)
                .Select(r => new GT_ChatSettings.RoomWnd(r.Room.RoomName, r.ParentForm))
                .Union(new[] {new GT_ChatSettings.RoomWnd(Resources.ChatRoomNameString, NewsFormInstance)}).ToList();

            ChatSettings.CurrentAddress = ChatClient.CurrentAddress;
            ChatSettings.BackupServers = ChatClient.BackupServers;

            ChatSettings.Save(typeof(GT_ChatSettings).Name);

            #endregion

            if (ChatClient.Connected)
                ChatClient.SafeDisconnect();
        }

        private void автоПодключениеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChatSettings.AutoConnect = tsmiAutoConnect.Checked;
        }

        private void настройкиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings dialog opens modally at the mouse position.
            new SettingsForm { Location = Cursor.Position }.ShowDialog();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            new AboutForm
            {
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = Cursor.Position
            }.ShowDialog();
        }

        private void tpRoom_Enter(object sender, EventArgs e)
        {
            var page = sender as TabPage;
            // A leading "*" is stripped together with the next character when the page is entered,
            // e.g. "* General" becomes "General".
            if ((page.Text != "") && (page.Text[0] == '*'))
                page.Text = page.Text.Remove(0, 2);
        }

        private void tabControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the pressed page, or null, in the menu's Tag; MouseUp, the menu's Opening
            // handler and the detach item all read it from there. The up-arrow cursor appears only
            // over a named page.
            TabPage page = GetTabByLocation(e.Location);
            cmsRoomsMenu.Tag = page;
            if (page == null || page.Name == @"") return;
            Cursor.Current = Cursors.UpArrow;
        }

        private void tabControl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (cmsRoomsMenu.Tag == null || !(cmsRoomsMenu.Tag is TabPage)) return;
            // Releasing outside the form's client area detaches the pressed page and places the
            // new window at the release point in screen coordinates. The Tag is not cleared
            // afterwards.
            if (!ClientRectangle.Contains(e.Location))
            {
                SimpleForm f = unRoom(cmsRoomsMenu.Tag as TabPage);
                f.Location = this.PointToScreen(e.Location);

            }
            Cursor.Current = Cursors.Default;
        }

        private void RoomsMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no tab under the last press, the room menu does not open.
            if (cmsRoomsMenu.Tag == null)
                e.Cancel = true;
        }

        private void CMS_LinkedWindows_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            // Unlinks the clicked window from the list used by SetTiker.
            s_tikersList.Remove((TikerArgs) e.ClickedItem.Tag);

            cmsLinkedWindows.Items.Add(e.ClickedItem);
        }

        private void tConnectionChech_Tick(object sender, EventArgs e)
        {
            // Runs every 1000 ms from the designer timer; the display is refreshed only while the
            // current state reports itself as interactive.
            if (CurrentState.Interactive)
                displayCurrentState();
        }


        #region Components provider

        /// <summary>
        /// Активное состояние в данный момент
        /// </summary>
        private ConnectionStateObject _currentState;

        #endregion

        private void новостиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewsFormInstance.Show();
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menus, tooltip, tab
        /// controller, check timer and tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Designer layout: the header panel starts hidden, the admin item is hidden but keeps its
        /// shortcut, and the connection check timer starts enabled at 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mmMain = new MenuStrip();
            this.tsmiMain = new ToolStripMenuItem();
            this.tsmiConnect = new ToolStripMenuItem();
            this.tsmiFlashing = new ToolStripMenuItem();
            this.tsmiAutoConnect = new ToolStripMenuItem();
            this.настройкиToolStripMenuItem = new ToolStripMenuItem();
            this.tsmiAdminMode = new ToolStripMenuItem();
            this.tssMainSeparator = new ToolStripSeparator();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.pHeader = new Panel();
            this.tbLogin = new TextBox();
            this.bConnect = new Button();
            this.tbPass = new TextBox();
            this.lPass = new Label();
            this.lLogin = new Label();
            this.tcRooms = new TabControl();
            this.cmsRoomsMenu = new ContextMenuStrip(this.components);
            this.открепитьКомнатуToolStripMenuItem = new ToolStripMenuItem();
            this.lTlink = new Label();
            this.cmsLinkedWindows = new ContextMenuStrip(this.components);
            this.ttInfo = new ToolTip(this.components);
            this.lInfo = new Label();
            this.tcController = new MIROVIA.Chat.Controls.TabController(this.components);
            this.tConnectionCheck = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.новостиToolStripMenuItem = new ToolStripMenuItem();
            this.mmMain.SuspendLayout();
            this.pHeader.SuspendLayout();
            this.cmsRoomsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mmMain
            // 
            this.mmMain.Items.AddRange(new ToolStripItem[] {
            this.tsmiMain,
            this.toolStripMenuItem2});
            this.mmMain.Location = new Point(0, 0);
            this.mmMain.Name = "mmMain";
            this.mmMain.Size = new Size(371, 24);
            this.mmMain.TabIndex = 1;
            this.mmMain.Text = "menuStrip1";
            // 
            // tsmiMain
            // 
            this.tsmiMain.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiConnect,
            this.tsmiFlashing,
            this.tsmiAutoConnect,
            this.настройкиToolStripMenuItem,
            this.tsmiAdminMode,
            this.tssMainSeparator,
            this.новостиToolStripMenuItem});
            this.tsmiMain.Name = "tsmiMain";
            this.tsmiMain.Size = new Size(64, 20);
            this.tsmiMain.Text = "Главное";
            // 
            // tsmiConnect
            // 
            this.tsmiConnect.Name = "tsmiConnect";
            this.tsmiConnect.Size = new Size(256, 22);
            this.tsmiConnect.Text = Resources.StrShow_Connection;
            this.tsmiConnect.Click += new EventHandler(this.showConnection_Click);
            // 
            // tsmiFlashing
            // 
            this.tsmiFlashing.CheckOnClick = true;
            this.tsmiFlashing.Name = "tsmiFlashing";
            this.tsmiFlashing.Size = new Size(256, 22);
            this.tsmiFlashing.Text = "Мигать";
            this.tsmiFlashing.ToolTipText = "Мигать окном при новом сообщении";
            this.tsmiFlashing.Click += new EventHandler(this.мигатьToolStripMenuItem_Click);
            // 
            // tsmiAutoConnect
            // 
            this.tsmiAutoConnect.CheckOnClick = true;
            this.tsmiAutoConnect.Name = "tsmiAutoConnect";
            this.tsmiAutoConnect.Size = new Size(256, 22);
            this.tsmiAutoConnect.Text = "Автоподключение";
            this.tsmiAutoConnect.ToolTipText = "Подключаться к чату при запуске";
            this.tsmiAutoConnect.Click += new EventHandler(this.автоПодключениеToolStripMenuItem_Click);
            // 
            // настройкиToolStripMenuItem
            // 
            this.настройкиToolStripMenuItem.Name = "настройкиToolStripMenuItem";
            this.настройкиToolStripMenuItem.Size = new Size(256, 22);
            this.настройкиToolStripMenuItem.Text = "Настройки";
            this.настройкиToolStripMenuItem.ToolTipText = "Настройки чата";
            this.настройкиToolStripMenuItem.Click += new EventHandler(this.настройкиToolStripMenuItem_Click);
            // 
            // tsmiAdminMode
            // 
            this.tsmiAdminMode.CheckOnClick = true;
            this.tsmiAdminMode.Name = "tsmiAdminMode";
            this.tsmiAdminMode.ShortcutKeys = ((Keys)((((Keys.Control | Keys.Alt) 
            | Keys.Shift) 
            | Keys.M)));
            this.tsmiAdminMode.Size = new Size(256, 22);
            this.tsmiAdminMode.Text = "Режим админа";
            this.tsmiAdminMode.ToolTipText = "Режим администратора";
            this.tsmiAdminMode.Visible = false;
            this.tsmiAdminMode.Click += new EventHandler(this.режимАдминаToolStripMenuItem_Click);
            // 
            // tssMainSeparator
            // 
            this.tssMainSeparator.Name = "tssMainSeparator";
            this.tssMainSeparator.Size = new Size(253, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(94, 20);
            this.toolStripMenuItem2.Text = "О программе";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // pHeader
            // 
            this.pHeader.BackColor = Color.FromArgb(96, 178, 224);
            this.pHeader.BorderStyle = BorderStyle.FixedSingle;
            this.pHeader.Controls.Add(this.tbLogin);
            this.pHeader.Controls.Add(this.bConnect);
            this.pHeader.Controls.Add(this.tbPass);
            this.pHeader.Controls.Add(this.lPass);
            this.pHeader.Controls.Add(this.lLogin);
            this.pHeader.Dock = DockStyle.Top;
            this.pHeader.Location = new Point(0, 24);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new Size(371, 52);
            this.pHeader.TabIndex = 2;
            this.pHeader.Visible = false;
            // 
            // tbLogin
            // 
            this.tbLogin.Location = new Point(42, 5);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new Size(100, 20);
            this.tbLogin.TabIndex = 0;
            // 
            // bConnect
            // 
            this.bConnect.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.bConnect.Location = new Point(148, 4);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new Size(215, 43);
            this.bConnect.TabIndex = 2;
            this.bConnect.Text = "Подключить";
            this.bConnect.UseVisualStyleBackColor = true;
            this.bConnect.Click += new EventHandler(this.Connect_Click);
            // 
            // tbPass
            // 
            this.tbPass.Location = new Point(42, 25);
            this.tbPass.MaxLength = 16;
            this.tbPass.Name = "tbPass";
            this.tbPass.PasswordChar = '*';
            this.tbPass.Size = new Size(100, 20);
            this.tbPass.TabIndex = 1;
            this.tbPass.UseSystemPasswordChar = true;
            // 
            // lPass
            // 
            this.lPass.AutoSize = true;
            this.lPass.Location = new Point(2, 28);
            this.lPass.Name = "lPass";
            this.lPass.Size = new Size(30, 13);
            this.lPass.TabIndex = 2;
            this.lPass.Text = "Пароль";
            // 
            // lLogin
            // 
            this.lLogin.AutoSize = true;
            this.lLogin.Location = new Point(3, 8);
            this.lLogin.Name = "lLogin";
            this.lLogin.Size = new Size(33, 13);
            this.lLogin.TabIndex = 1;
            this.lLogin.Text = "Логин";
            // 
            // tcRooms
            // 
            this.tcRooms.Alignment = TabAlignment.Bottom;
            this.tcRooms.AllowDrop = true;
            this.tcRooms.Dock = DockStyle.Fill;
            this.tcRooms.Location = new Point(0, 76);
            this.tcRooms.Name = "tcRooms";
            this.tcRooms.SelectedIndex = 0;
            this.tcRooms.Size = new Size(371, 424);
            this.tcRooms.TabIndex = 3;
            this.tcRooms.MouseClick += new MouseEventHandler(this.tabControl1_MouseClick);
            this.tcRooms.MouseDown += new MouseEventHandler(this.tabControl1_MouseDown);
            this.tcRooms.MouseUp += new MouseEventHandler(this.tabControl1_MouseUp);
            // 
            // cmsRoomsMenu
            // 
            this.cmsRoomsMenu.Items.AddRange(new ToolStripItem[] {
            this.открепитьКомнатуToolStripMenuItem});
            this.cmsRoomsMenu.Name = "cmsRoomsMenu";
            this.cmsRoomsMenu.Size = new Size(182, 26);
            this.cmsRoomsMenu.Opening += new CancelEventHandler(this.RoomsMenu_Opening);
            // 
            // открепитьКомнатуToolStripMenuItem
            // 
            this.открепитьКомнатуToolStripMenuItem.Name = "открепитьКомнатуToolStripMenuItem";
            this.открепитьКомнатуToolStripMenuItem.Size = new Size(181, 22);
            this.открепитьКомнатуToolStripMenuItem.Text = "Открепить комнату";
            this.открепитьКомнатуToolStripMenuItem.Click += new EventHandler(this.открепитьКомнатуToolStripMenuItem_Click);
            // 
            // lTlink
            // 
            this.lTlink.AllowDrop = true;
            this.lTlink.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lTlink.AutoEllipsis = true;
            this.lTlink.BackColor = SystemColors.Control;
            this.lTlink.BorderStyle = BorderStyle.FixedSingle;
            this.lTlink.ContextMenuStrip = this.cmsLinkedWindows;
            this.lTlink.Cursor = Cursors.Cross;
            this.lTlink.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lTlink.ForeColor = SystemColors.ControlText;
            this.lTlink.Location = new Point(303, 4);
            this.lTlink.Name = "lTlink";
            this.lTlink.Size = new Size(61, 17);
            this.lTlink.TabIndex = 7;
            this.lTlink.Text = "Таскер";
            this.lTlink.TextAlign = ContentAlignment.MiddleCenter;
            this.ttInfo.SetToolTip(this.lTlink, "Перетащите на окно, которое должно принимать таскер");
            this.lTlink.MouseDown += new MouseEventHandler(this.lTlink_MouseDown);
            this.lTlink.MouseUp += new MouseEventHandler(this.lTlink_MouseUp);
            // 
            // cmsLinkedWindows
            // 
            this.cmsLinkedWindows.Name = "cmsLinkedWindows";
            this.cmsLinkedWindows.Size = new Size(61, 4);
            this.cmsLinkedWindows.Opening += new CancelEventHandler(this.cmsLinkedWindows_Opening);
            this.cmsLinkedWindows.ItemClicked += new ToolStripItemClickedEventHandler(this.CMS_LinkedWindows_ItemClicked);
            // 
            // lInfo
            // 
            this.lInfo.AllowDrop = true;
            this.lInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lInfo.AutoEllipsis = true;
            this.lInfo.BackColor = Color.FromArgb(237, 237, 237);
            this.lInfo.ContextMenuStrip = this.cmsLinkedWindows;
            this.lInfo.Cursor = Cursors.Arrow;
            this.lInfo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lInfo.ForeColor = SystemColors.ControlText;
            this.lInfo.Location = new Point(187, 2);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new Size(110, 20);
            this.lInfo.TabIndex = 8;
            this.lInfo.Text = "Не подключен";
            this.lInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tcController
            // 
            this.tcController.Tabs = this.tcRooms;
            // 
            // tConnectionCheck
            // 
            this.tConnectionCheck.Enabled = true;
            this.tConnectionCheck.Interval = 1000;
            this.tConnectionCheck.Tick += new EventHandler(this.tConnectionChech_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // новостиToolStripMenuItem
            // 
            this.новостиToolStripMenuItem.Name = "новостиToolStripMenuItem";
            this.новостиToolStripMenuItem.Size = new Size(256, 22);
            this.новостиToolStripMenuItem.Text = "Новости";
            this.новостиToolStripMenuItem.Click += new EventHandler(this.новостиToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(96, 178, 224);
            this.ClientSize = new Size(371, 500);
            this.Controls.Add(this.tcRooms);
            this.Controls.Add(this.pHeader);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.lTlink);
            this.Controls.Add(this.mmMain);
            this.MainMenuStrip = this.mmMain;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Чат";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new EventHandler(this.MainForm_Load);
            this.mmMain.ResumeLayout(false);
            this.mmMain.PerformLayout();
            this.pHeader.ResumeLayout(false);
            this.pHeader.PerformLayout();
            this.cmsRoomsMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
