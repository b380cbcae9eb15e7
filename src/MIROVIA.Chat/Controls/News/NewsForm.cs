/*
 * A window that hosts one news list filling its whole client area. The News setter passes a
 * container straight to that list, and the list's ContainerChanged event retitles the window from
 * the container's Tiker. SuppressClose turns user closes into hiding; on any other close the
 * list's news is cleared.
 */
namespace MIROVIA.Chat.Controls.News
{
	using System;
	using System.Windows.Forms;

	public class NewsForm :
		Form
	{
		public const string FORM_NAME = "<NEWS>";
		private System.ComponentModel.IContainer components;

		public LanteRex.ChatNewsContainer News	{set { this.chatNewsList1.News = value; }}

		public NewsForm()
		{
			InitializeComponent();
		}

		private ChatNewsList chatNewsList1;

		#region Form Override

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The icon is applied only at run time, so the designer is left alone.
			if (this.DesignMode == false)
				LanteRex.Utils.ApplyEntryAssamblyIcon(this);
		}

		private void chatNewsList1_ContainerChanged(object sender, EventArgs e)
		{
			// With no container the title falls back to the design-time "News..."; a Tiker of
			// "ABC" gives "ABC News...".
			if (chatNewsList1.News == null)
				this.Text = "News...";
			else
				this.Text = chatNewsList1.News.Tiker+" News...";
		}

		private bool _suppressClose;
		public bool SuppressClose
		{
			get { return this._suppressClose; }
			set { this._suppressClose = value; }
		}

		private void NewsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only user-started closes become a hide, which keeps the form for reshowing; closes
			// from code or shutdown still go through.
			if (e.CloseReason == CloseReason.UserClosing && _suppressClose)
			{
				e.Cancel = true;
				this.Hide();
				return;
			}
			// Reached only on a real close, so a hidden form keeps its news.
			this.News = null;
		}

		#endregion


		private void chatNewsList1_Load(object sender, EventArgs e)
		{

		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.chatNewsList1 = new MIROVIA.Chat.Controls.News.ChatNewsList();
			this.SuspendLayout();
			// 
			// chatNewsList1
			// 
			this.chatNewsList1.BackColor = System.Drawing.SystemColors.Control;
			this.chatNewsList1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chatNewsList1.Location = new System.Drawing.Point(0, 0);
			this.chatNewsList1.Name = "chatNewsList1";
			this.chatNewsList1.News = null;
			this.chatNewsList1.Size = new System.Drawing.Size(525, 317);
			this.chatNewsList1.TabIndex = 0;
			this.chatNewsList1.ContainerChanged += new System.EventHandler(this.chatNewsList1_ContainerChanged);
			this.chatNewsList1.Load += new System.EventHandler(this.chatNewsList1_Load);
			// 
			// NewsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(178)))), ((int)(((byte)(224)))));
			this.ClientSize = new System.Drawing.Size(525, 317);
			this.Controls.Add(this.chatNewsList1);
			this.Name = "NewsForm";
			this.Text = "News...";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewsForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
