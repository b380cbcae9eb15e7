/*
 * Shows one chat room as a user control: a message list, a compose box with a Send button, a
 * ticker link panel, a hidden search bar and a history link. Setting Room moves the RecordsAdded
 * subscription to the new room and enables or disables input. New records are posted to the UI
 * thread, which prefixes the parent tab's text with "[*]" when that tab is not selected. The send
 * key combination is read from MainForm.ChatSettings.SendKeys on every key press and changed
 * through the Send button's context menu. Search collects regex matches across message items and
 * steps through them with wraparound.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MIROVIA.Chat.Controls
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using MIROVIA.Chat.Controls;

    using LanteRex;

    public partial class ChatRoomControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The room on display; it is replaced only through Room, so the RecordsAdded subscription
        /// stays on the current room.
        /// </summary>
        private LanteRex.GTAChatRoom _room;

        private ChatFormatter _formater;

        #endregion

        #region Controls Properties

        public TabPage TabPageParent => this.Parent as TabPage;
        public Form OwnedForm => this.FindForm();

        /// <summary>
        /// The setter passes the formatter to the message list and takes the background from the
        /// static ChatFormatter.BGColor, not from the instance.
        /// </summary>
        public ChatFormatter Formater
        {
            get
            {
                return this._formater;
            }

            set
            {
                this._formater = value;
                this.cmMessages.Formatter = value;
                this.BackColor = ChatFormatter.BGColor;
            }
        }

        /// <summary>
        /// Search results: each pair is one message item and one regex match in its text. It is
        /// null before any search and after reset_Click.
        /// </summary>
        private List<Tuple<ChatMessageItem, Match>> _matches;

        private int _currMatchIndex;

        #endregion Controls Properties

        #region Room Properties
        private bool _active;

        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                this._active = value;
                if (value)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Start of the earliest history range requested so far. It is null until the first load
        /// and moves further back on each click.
        /// </summary>
        private DateTime? _since;
        

        public LanteRex.GTAChatRoom Room
        {
            get
            {
                return this._room;
            }
            set
            {
                // The handler is removed from the old room first, so records from that room stop
                // flagging this tab.
                if (_room != null)
                {
                    _room.RecordsAdded -= value_RecordAdded;
                }

                _room = value;

                if (value != null)
                {
                    value.RecordsAdded += value_RecordAdded;
                }

                this.cmMessages.Room = value;
                // With no room, both input controls are disabled; tbMessage_EnabledChanged also
                // copies the compose box state onto bSend.
                this.tbMessage.Enabled = value != null;
                this.bSend.Enabled = value != null;
            }
        }

        public void FormMaximized()
        {
            this.cmMessages.FormMaximized();
        }

        #endregion Room Properties

        #region Constructor, Handlers
        /// <summary>
        /// This may be raised off the UI thread, so the tab update is posted with BeginInvoke. The
        /// check skips controls that are not in a TabPage inside a TabControl, and tabs already
        /// marked.
        /// </summary>
        void value_RecordAdded(LanteRex.GTAChatRoom room, LanteRex.GTAChatRecord[] arg2)
        {
            if (this.Parent is TabPage && this.Parent.Parent is TabControl && !this.Parent.Text.StartsWith(@"[*]"))
            {
                this.BeginInvoke((Action)OnRecord);
            }
        }

        private void OnRecord()
        {
            // This check runs again on the UI thread. The selected tab is never marked.
            if ((this.Parent is TabPage) && ((this.Parent as TabPage).Parent as TabControl).SelectedTab != this.Parent)
            {
                var parent = this.Parent as TabPage;
                // The StartsWith test stops a second "[*]" prefix when several posts were queued
                // before the first one ran.
                if (parent.Text == "" || !parent.Text.StartsWith(@"[*]"))
                {
                    parent.Text = @"[*]" + parent.Text;
                }
            }
        }

        public ChatRoomControl()
        {
            // InitializeComponent must run first, because the later steps use the designer's
            // controls. formaterHandler builds the first formatter.
            InitializeComponent();
            initChatMessages();
            this.formaterHandler();
            attachHandlers();
        }

        private void attachHandlers()
        {
            // ChatFormatter.Changed is static, so this handler keeps the control reachable until
            // chatRoom_Disposed removes it.
            ChatFormatter.Changed += formaterHandler;
            // The ticker edit box shares the compose box key handler. There, the send combination
            // posts a ticker quote instead of the typed text.
            this.tikerLinkPanel1.TikerEdit.KeyDown += this.messageBox_KeyDown;
            this.Disposed += this.chatRoom_Disposed;
        }

        private void initChatMessages()
        {
            // Quoting and sender clicks append a line that starts with '>' and focus the compose
            // box. Links use the same handler as text links, with sender null.
            this.cmMessages.Quoting += (s, d, m) =>
                {
                    this.tbMessage.AppendText('>' + m + '\n');
                    this.tbMessage.Focus();
                };
            this.cmMessages.SenderClicked += (s, d) =>
                {
                    this.tbMessage.AppendText('>' + d.Message.From + '\n');
                    this.tbMessage.Focus();
                };
            this.cmMessages.LinkClicked += (s, d, m) =>
            {
                this.link_LinkClicked(null, new LinkClickedEventArgs(m));
            };

        }

        private void chatRoom_Disposed(object sender, EventArgs e)
        {
            ChatFormatter.Changed -= formaterHandler;
            if (_room != null)
                _room.RecordsAdded -= value_RecordAdded;
        }

        private void formaterHandler()
        {
            // A new instance is built on each change, and the Formater setter pushes it to the
            // message list.
            this.Formater = new ChatFormatter();
        }
        #endregion

        #region Send from Text Box
        void send_Click(object sender, EventArgs e)
        {
            // Empty text is ignored, but whitespace-only text is still sent. The box is cleared
            // only after SendFormatedMsg returns.
            if (this.tbMessage.Text == "") return;
            this.Room.SendFormatedMsg(this.tbMessage.Text);
            this.tbMessage.ResetText();
        }

        #endregion

        #region Handle text box content
        void link_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Link text is taken as "target (caption)". Without " (", IndexOf gives -1 and
            // Substring throws; the empty catch absorbs this, so the click does nothing.
            try
            {
                if (e.LinkText.Contains("http:"))
                {
                    var url = e.LinkText.Substring(0, e.LinkText.IndexOf(" ("));
                    Uri uri;
                    // Only absolute URIs with the http scheme reach Process.Start.
                    if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp)
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                }
                else if (e.LinkText.Contains("tiker:"))
                {
                    // "tiker:ABC (click here to post quote)", the form posted in
                    // processSendKeysCombinations, gives "ABC".
                    var tiker = e.LinkText.Substring(0, e.LinkText.IndexOf(" (")).Replace("tiker:", "");
                    this.processTikerLink(tiker);
                }
            }
            catch{}
        }

        /// <summary>
        /// Shows the ticker in the panel, passes it to MainForm, and replaces the news form's
        /// content with news fetched for it.
        /// </summary>
        private void processTikerLink(string tiker)
        {
            this.tikerLinkPanel1.Tiker = tiker;

            MainForm.SetTiker(tiker);

            MainForm.NewsFormInstance.News = MainForm.ChatClient.GetNews(tiker);
        }

        void messageBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.processSendKeysCombinations(sender, e);
            this.processSelectAllCombination(e);
        }

        private void processSelectAllCombination(KeyEventArgs e)
        {
            // Ctrl+A selects the compose box even when the key came from the ticker edit box.
            if (e.KeyCode == Keys.A && e.Control)
            {
                this.tbMessage.SelectAll();
            }
        }

        private void processSendKeysCombinations(object sender, KeyEventArgs e)
        {
            var settings = MainForm.ChatSettings.SendKeys;
            // The first test means KeyData has no bits outside the setting, and the second means
            // it has all of them; together, KeyData equals the setting. With Control|Return,
            // Ctrl+Enter passes both tests, plain Enter fails the second, and Alt+Enter fails the
            // first.
            if ((e.KeyData & settings) == e.KeyData)
            {
                if ((e.KeyData & settings) == settings)
                {
                    // From the compose box, clicking Send applies send_Click's empty check. From
                    // the ticker edit box, a quote is posted only when a ticker is set.
                    if (sender == this.tbMessage)
                        this.bSend.PerformClick();
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(this.tikerLinkPanel1.Tiker))
                        {
                            this.Room.SendFormatedMsg(string.Format("tiker:{0} (click here to post quote)", this.tikerLinkPanel1.Tiker));
                        }
                    }

                    // The key is suppressed even when nothing was sent, so the combination never
                    // types a newline.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }
        #endregion
        #region Resize sways
        public void SetMessagesWidth()
        {
            this.cmMessages.BestFit();
            this.fitMessagesHeight();
        }
        void ChatRoom_Resize(object sender, EventArgs e)
        {
            this.fitMessagesHeight();
        }
        #endregion
        #region Handle context menu
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Index 3 holds the extra item added by the default branch on an earlier opening.
            // Removing it first keeps at most one such item.
            if (this.CMS_Sending.Items.Count > 3)
                this.CMS_Sending.Items.RemoveAt(3); //Remove special combination
            foreach (ToolStripMenuItem i in this.CMS_Sending.Items)
                i.Checked = false;
            switch (MainForm.ChatSettings.SendKeys)
            {
                case Keys.Return:
                    (this.CMS_Sending.Items[0] as ToolStripMenuItem).Checked = true;
                    break;
                case Keys.Control | Keys.Return:
                    (this.CMS_Sending.Items[2] as ToolStripMenuItem).Checked = true;
                    break;
                case Keys.Alt | Keys.Return:
                    (this.CMS_Sending.Items[1] as ToolStripMenuItem).Checked = true;
                    break;
                // Any other combination appears as an extra checked item. Its text is the Keys
                // text with spaces turned into '+', so ", " separators become ",+".
                default:
                    this.CMS_Sending.Items.Add(MainForm.ChatSettings.SendKeys.ToString().Replace(' ', '+'));
                    (this.CMS_Sending.Items[3] as ToolStripMenuItem).Checked = true;
                    break;
            }
        }
        /// <summary>
        /// These items only store the choice. The next key press and the next menu opening read it.
        /// </summary>
        private void enterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.ChatSettings.SendKeys = Keys.Enter;
        }

        private void altEnterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.ChatSettings.SendKeys = Keys.Alt | Keys.Enter;
        }

        private void conrolEnterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.ChatSettings.SendKeys = Keys.Control | Keys.Enter;
        }
        #endregion

        private void message_TextChanged(object sender, EventArgs e)
        {
            this.fitMessagesHeight();
            this.processTikerChanged();
        }

        private void processTikerChanged()
        {
            // "tiker:ABC" sets the panel to "ABC". Replace removes every "tiker:", not just the
            // prefix. Any other text clears the panel.
            this.tikerLinkPanel1.Tiker = this.tbMessage.Text.StartsWith("tiker:") ? this.tbMessage.Text.Replace("tiker:", "") : string.Empty;
        }

        private void fitMessagesHeight()
        {
            var preffered = this.tbMessage.GetPreferredSize(new Size(this.tbMessage.Width, int.MaxValue));
            // The height is held between 50 and a third of the control. With a control 251 high,
            // the cap is about 83: a need of 30 gives 50, and a need of 120 gives 83. When a third
            // is below 50, the third wins.
            var newHeight = (int)Math.Min(this.Height/3f, Math.Max(preffered.Height, 50));
            this.tbMessage.Height = newHeight;
        }
        #region Find

        /// <summary>
        /// Each edit reruns the whole pattern over all items. An unfinished pattern that makes
        /// Regex throw is ignored, and empty text returns early; both keep the old matches.
        /// Auto-scroll stays off until reset_Click.
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.tbFind.Text == "")
                {
                    return;
                }
                this.cmMessages.AutoScrolling = false;
                var r = new Regex(this.tbFind.Text);
                this._matches =
                    this.cmMessages.Controls.OfType<ChatMessageItem>()
                        .SelectMany(itm => from Match mm in r.Matches(itm.tbMessage.Text) select new Tuple<ChatMessageItem, Match>(itm, mm))
                        .ToList();
                if (this._matches.Count > 0)
                {
                    this.showMatch(this._matches[0]);
                    // The index resets only when there are matches. An empty list makes
                    // prevNext_Click return early.
                    this._currMatchIndex = 0;
                }
            }
            catch
            {
            }
        }

        private void showMatch(Tuple<ChatMessageItem, Match> tpl)
        {
            // Selection is hidden on every item, so only the matched item shows its highlight.
            this.cmMessages.Controls.OfType<ChatMessageItem>().ToList().ForEach(i => { if (!i.tbMessage.HideSelection) i.tbMessage.HideSelection = true; });
            tpl.Item1.tbMessage.HideSelection = false;
            this.cmMessages.ScrollControlIntoView(tpl.Item1);
            tpl.Item1.tbMessage.SelectionStart = tpl.Item2.Index;
            tpl.Item1.tbMessage.SelectionLength = tpl.Item2.Length;
        }

        private void prevNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._matches == null || this._matches.Count == 0)
                {
                    return;
                }
                if (sender == this.bNext)
                {
                    this._currMatchIndex++;
                    
                }
                else
                {
                    this._currMatchIndex--;
                }
                // The index wraps at both ends. With 3 matches at index 2, Next gives 3, which
                // becomes 0; Previous at 0 gives -1, which becomes 2.
                if (this._currMatchIndex > this._matches.Count - 1)
                {
                    this._currMatchIndex = 0;
                }
                if (this._currMatchIndex < 0)
                {
                    this._currMatchIndex = this._matches.Count - 1;
                }
                this.showMatch(this._matches[this._currMatchIndex]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The search text stays in the box. Only the matches and auto-scroll are reset.
        /// </summary>
        private void reset_Click(object sender, EventArgs e)
        {
            this.pSearch.Hide();
            this.cmMessages.AutoScrolling = true;
            this._matches = null;
        }

        private void TB_Message_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Hiding the bar this way leaves the matches and auto-scroll unchanged, unlike
            // reset_Click.
            if (e.Control && e.KeyCode == Keys.F)
            {
                this.pSearch.Visible = !this.pSearch.Visible;
            }
        }
        #endregion

        private void tbMessage_EnabledChanged(object sender, EventArgs e)
        {
            this.bSend.Enabled = this.tbMessage.Enabled;
        }

        private void tbMessage_Enter(object sender, EventArgs e)
        {
            this.processTikerChanged();
        }

        private void llLoadHistory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (this._room == null) return;
                // On the first click the start is midnight one day before the earliest loaded
                // record, or before today if none; each later click moves it back three more days.
                this._since = !this._since.HasValue 
                    ? (_room.SortedRecords.Any() ? Room.SortedRecords.Min.Time : DateTime.Now).Date.AddDays(-1) 
                    : (this._since.Value).AddDays(-3);

                // The end is the earliest record's time. With no records it is 23:54 today,
                // because 23.9 hours is 23 h 54 min.
                var to = _room.SortedRecords.Any()
                             ? (DateTime?)_room.SortedRecords.Min.Time
                             : (DateTime.Now.Date).AddHours(23.9);
                this._room.Synchronize(this._since.Value, to, 1000);
                this.llLoadHistory.Text = string.Format(
                    @"{0} ({1} to {2})",
                    "Load history", this._since.Value, to);
            }
            finally
            {
                // The finally block restores the cursor after the early return for a null room and
                // when Synchronize throws.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
