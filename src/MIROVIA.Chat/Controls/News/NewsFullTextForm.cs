/*
 * A window showing one headline's full text in a browser control that fills it. Headline reads and
 * writes the browser's NewsHeadline directly and keeps no value of its own. Setting SuppressClose
 * makes user closes hide the window instead of closing it.
 */
namespace MIROVIA.Chat.Controls.News
{
	using System;
	using System.Windows.Forms;

	using MIROVIA.Chat.Service.Contracts.News;

	public class NewsFullTextForm :
		Form
	{
		private System.ComponentModel.IContainer components;

		public NewsFullTextForm()
		{
			InitializeComponent();
		}

		private NewsFullTextBrowser newsFullTextBrowser1;

		public ChatNewsHeadline Headline
		{
			get { return this.newsFullTextBrowser1.NewsHeadline; }
			set { this.newsFullTextBrowser1.NewsHeadline = value; }
		}

		#region Form Override

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The icon is applied only at run time, not in the designer.
			if (this.DesignMode == false)
				LanteRex.Utils.ApplyEntryAssamblyIcon(this);
		}

		private bool _suppressClose;
		public bool SuppressClose
		{
			get { return this._suppressClose; }
			set { this._suppressClose = value; }
		}

		private void NewsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancelling and hiding keeps the form and its headline for reuse; closes not started
			// by the user proceed, and the headline is left set.
			if (e.CloseReason == CloseReason.UserClosing && _suppressClose)
			{
				e.Cancel = true;
				this.Hide();
				return;
			}
		}

		#endregion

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
			this.newsFullTextBrowser1 = new MIROVIA.Chat.Controls.News.NewsFullTextBrowser();
			this.SuspendLayout();
			// 
			// newsFullTextBrowser1
			// 
			this.newsFullTextBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.newsFullTextBrowser1.Location = new System.Drawing.Point(0, 0);
			this.newsFullTextBrowser1.Name = "newsFullTextBrowser1";
			this.newsFullTextBrowser1.NewsHeadline = null;
			this.newsFullTextBrowser1.Size = new System.Drawing.Size(670, 488);
			this.newsFullTextBrowser1.TabIndex = 0;
			// 
			// NewsFullTextForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(670, 488);
			this.Controls.Add(this.newsFullTextBrowser1);
			this.Name = "NewsFullTextForm";
			this.Text = "News...";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewsForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
