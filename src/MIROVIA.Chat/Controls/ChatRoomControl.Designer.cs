namespace MIROVIA.Chat.Controls
{
    partial class ChatRoomControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bSend = new System.Windows.Forms.Button();
            this.CMS_Sending = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altEnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conrolEnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbMessage = new System.Windows.Forms.TextBox();
            this.pSearch = new System.Windows.Forms.Panel();
            this.bReset = new System.Windows.Forms.Button();
            this.bPrev = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            this.tbFind = new System.Windows.Forms.TextBox();
            this.llLoadHistory = new System.Windows.Forms.LinkLabel();
            this.cmMessages = new ChatMessages();
            this.tikerLinkPanel1 = new TikerLinkPanel();
            this.CMS_Sending.SuspendLayout();
            this.pSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // bSend
            // 
            this.bSend.ContextMenuStrip = this.CMS_Sending;
            this.bSend.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bSend.Location = new System.Drawing.Point(0, 227);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(329, 24);
            this.bSend.TabIndex = 1;
            this.bSend.Text = "Send";
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new System.EventHandler(this.send_Click);
            // 
            // CMS_Sending
            // 
            this.CMS_Sending.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enterToolStripMenuItem,
            this.altEnterToolStripMenuItem,
            this.conrolEnterToolStripMenuItem});
            this.CMS_Sending.Name = "CMS_Sending";
            this.CMS_Sending.Size = new System.Drawing.Size(146, 70);
            this.CMS_Sending.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // enterToolStripMenuItem
            // 
            this.enterToolStripMenuItem.Name = "enterToolStripMenuItem";
            this.enterToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.enterToolStripMenuItem.Text = "Enter";
            this.enterToolStripMenuItem.Click += new System.EventHandler(this.enterToolStripMenuItem_Click);
            // 
            // altEnterToolStripMenuItem
            // 
            this.altEnterToolStripMenuItem.Name = "altEnterToolStripMenuItem";
            this.altEnterToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.altEnterToolStripMenuItem.Text = "Alt+Enter";
            this.altEnterToolStripMenuItem.Click += new System.EventHandler(this.altEnterToolStripMenuItem_Click);
            // 
            // conrolEnterToolStripMenuItem
            // 
            this.conrolEnterToolStripMenuItem.Name = "conrolEnterToolStripMenuItem";
            this.conrolEnterToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.conrolEnterToolStripMenuItem.Text = "Control+Enter";
            this.conrolEnterToolStripMenuItem.Click += new System.EventHandler(this.conrolEnterToolStripMenuItem_Click);
            // 
            // tbMessage
            // 
            this.tbMessage.AcceptsReturn = true;
            this.tbMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbMessage.Location = new System.Drawing.Point(0, 177);
            this.tbMessage.MinimumSize = new System.Drawing.Size(4, 50);
            this.tbMessage.Multiline = true;
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbMessage.Size = new System.Drawing.Size(329, 50);
            this.tbMessage.TabIndex = 2;
            this.tbMessage.EnabledChanged += new System.EventHandler(this.tbMessage_EnabledChanged);
            this.tbMessage.TextChanged += new System.EventHandler(this.message_TextChanged);
            this.tbMessage.Enter += new System.EventHandler(this.tbMessage_Enter);
            this.tbMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageBox_KeyDown);
            this.tbMessage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TB_Message_PreviewKeyDown);
            // 
            // pSearch
            // 
            this.pSearch.Controls.Add(this.bReset);
            this.pSearch.Controls.Add(this.bPrev);
            this.pSearch.Controls.Add(this.bNext);
            this.pSearch.Controls.Add(this.tbFind);
            this.pSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pSearch.Location = new System.Drawing.Point(0, 150);
            this.pSearch.Name = "pSearch";
            this.pSearch.Size = new System.Drawing.Size(329, 27);
            this.pSearch.TabIndex = 3;
            this.pSearch.Visible = false;
            // 
            // bReset
            // 
            this.bReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReset.Location = new System.Drawing.Point(304, 2);
            this.bReset.Name = "bReset";
            this.bReset.Size = new System.Drawing.Size(22, 23);
            this.bReset.TabIndex = 3;
            this.bReset.Text = "X";
            this.bReset.UseVisualStyleBackColor = true;
            this.bReset.Click += new System.EventHandler(this.reset_Click);
            // 
            // bPrev
            // 
            this.bPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrev.Location = new System.Drawing.Point(213, 2);
            this.bPrev.Name = "bPrev";
            this.bPrev.Size = new System.Drawing.Size(91, 23);
            this.bPrev.TabIndex = 2;
            this.bPrev.Text = "Previous";
            this.bPrev.UseVisualStyleBackColor = true;
            this.bPrev.Click += new System.EventHandler(this.prevNext_Click);
            // 
            // bNext
            // 
            this.bNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bNext.Location = new System.Drawing.Point(122, 2);
            this.bNext.Name = "bNext";
            this.bNext.Size = new System.Drawing.Size(91, 23);
            this.bNext.TabIndex = 1;
            this.bNext.Text = "Next";
            this.bNext.UseVisualStyleBackColor = true;
            this.bNext.Click += new System.EventHandler(this.prevNext_Click);
            // 
            // tbFind
            // 
            this.tbFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFind.Location = new System.Drawing.Point(3, 4);
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(117, 20);
            this.tbFind.TabIndex = 0;
            this.tbFind.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // llLoadHistory
            // 
            this.llLoadHistory.Dock = System.Windows.Forms.DockStyle.Top;
            this.llLoadHistory.Location = new System.Drawing.Point(0, 0);
            this.llLoadHistory.Name = "llLoadHistory";
            this.llLoadHistory.Size = new System.Drawing.Size(329, 20);
            this.llLoadHistory.TabIndex = 1;
            this.llLoadHistory.TabStop = true;
            this.llLoadHistory.Text = "Load history";
            this.llLoadHistory.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLoadHistory_LinkClicked);
            // 
            // cmMessages
            // 
            this.cmMessages.AutoScroll = true;
            this.cmMessages.AutoScrolling = true;
            this.cmMessages.AutoSize = true;
            this.cmMessages.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cmMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmMessages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.cmMessages.Formatter = null;
            this.cmMessages.Location = new System.Drawing.Point(0, 20);
            this.cmMessages.Margin = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.cmMessages.Name = "cmMessages";
            this.cmMessages.Room = null;
            this.cmMessages.Size = new System.Drawing.Size(329, 90);
            this.cmMessages.TabIndex = 4;
            this.cmMessages.WrapContents = false;
            // 
            // tikerLinkPanel1
            // 
            this.tikerLinkPanel1.AutoHide = false;
            this.tikerLinkPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tikerLinkPanel1.Location = new System.Drawing.Point(0, 110);
            this.tikerLinkPanel1.Name = "tikerLinkPanel1";
            this.tikerLinkPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tikerLinkPanel1.Size = new System.Drawing.Size(329, 40);
            this.tikerLinkPanel1.TabIndex = 4;
            this.tikerLinkPanel1.Tiker = null;
            // 
            // ChatRoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmMessages);
            this.Controls.Add(this.llLoadHistory);
            this.Controls.Add(this.tikerLinkPanel1);
            this.Controls.Add(this.pSearch);
            this.Controls.Add(this.tbMessage);
            this.Controls.Add(this.bSend);
            this.Name = "ChatRoomControl";
            this.Size = new System.Drawing.Size(329, 251);
            this.Resize += new System.EventHandler(this.ChatRoom_Resize);
            this.CMS_Sending.ResumeLayout(false);
            this.pSearch.ResumeLayout(false);
            this.pSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bSend;
        private System.Windows.Forms.ToolStripMenuItem enterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem altEnterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem conrolEnterToolStripMenuItem;
        private System.Windows.Forms.Panel pSearch;
        private System.Windows.Forms.Button bPrev;
        private System.Windows.Forms.Button bNext;
        private System.Windows.Forms.TextBox tbFind;
        private System.Windows.Forms.Button bReset;
        public System.Windows.Forms.ContextMenuStrip CMS_Sending;
        internal System.Windows.Forms.TextBox tbMessage;
        internal ChatMessages cmMessages;
        private TikerLinkPanel tikerLinkPanel1;
        private System.Windows.Forms.LinkLabel llLoadHistory;
    }
}
