/*
 * Builds a fixed-size About dialog. At load it appends the client version and the AboutName
 * resource to the label texts. Outside the designer it sets the icon from the entry executable. It
 * hides the site link and its caption when the Web resource is empty. Clicking the link starts a
 * process with the link's text.
 */
namespace MIROVIA.Chat
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class AboutForm : Form
    {
        private IContainer components;
        private Label lChatInfo;
        private Label label2;
        private LinkLabel llSite;
        private Label lSiteInfo;
        private Label label4;

        public AboutForm()
        {
            this.InitializeComponent();
        }

        private void label1_Click(object sender, EventArgs e) { }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Appends to the text the designer set rather than replacing it.
            this.label2.Text += LanteRex.MainForm.ChatClient.ClientVersion;

            // avoid exception during visual studio designer
            if (!this.DesignMode)
                Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);

            this.lChatInfo.Text += Properties.Resources.AboutName;

            if (String.IsNullOrEmpty(Properties.Resources.Web))
            {
                this.llSite.Hide();
                this.lSiteInfo.Hide();
            }
            else
                this.llSite.Text = Properties.Resources.Web;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the link text to the shell, which opens it with whatever handles that kind of
            // address.
            Process.Start(this.llSite.Text);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check stops Dispose
            // from throwing.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lChatInfo = new Label();
            this.label2 = new Label();
            this.llSite = new LinkLabel();
            this.lSiteInfo = new Label();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // lChatInfo
            // 
            this.lChatInfo.AutoSize = true;
            this.lChatInfo.Location = new Point(13, 9);
            this.lChatInfo.Margin = new Padding(4, 0, 4, 0);
            this.lChatInfo.Name = "";
            this.lChatInfo.Size = new Size(179, 17);
            this.lChatInfo.TabIndex = 0;
            this.lChatInfo.Text = "";
            this.lChatInfo.Click += new EventHandler(this.label1_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(16, 28);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "";
            this.label2.Size = new Size(253, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // llSite
            // 
            this.llSite.AutoSize = true;
            this.llSite.Location = new Point(132, 53);
            this.llSite.Margin = new Padding(4, 0, 4, 0);
            this.llSite.Name = "";
            this.llSite.Size = new Size(130, 17);
            this.llSite.TabIndex = 2;
            this.llSite.TabStop = true;
            this.llSite.Text = "";
            this.llSite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lSiteInfo
            // 
            this.lSiteInfo.AutoSize = true;
            this.lSiteInfo.Location = new Point(48, 53);
            this.lSiteInfo.Margin = new Padding(4, 0, 4, 0);
            this.lSiteInfo.Name = "";
            this.lSiteInfo.Size = new Size(76, 17);
            this.lSiteInfo.TabIndex = 4;
            this.lSiteInfo.Text = "Сайт:";
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 90);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "";
            this.label4.Size = new Size(280, 45);
            this.label4.TabIndex = 5;
            this.label4.Text = "Клиент чата: комнаты, новости и таскер.";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(282, 152);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lSiteInfo);
            this.Controls.Add(this.llSite);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lChatInfo);
            this.Font = new Font("", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "";
            this.Text = "О программе";
            this.Load += new EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
