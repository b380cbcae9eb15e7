namespace MIROVIA.Chat.Controls
{
    partial class ChatMessageItem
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

        private void InitializeComponent()
        {
            this.lSender = new System.Windows.Forms.Label();
            this.tbMessage = new RichTextBoxEx();
            this.lTime = new System.Windows.Forms.Label();
            this.pHeader = new System.Windows.Forms.Panel();
            this.pHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lSender
            // 
            this.lSender.AutoSize = true;
            this.lSender.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lSender.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSender.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSender.Location = new System.Drawing.Point(0, 0);
            this.lSender.Name = "lSender";
            this.lSender.Size = new System.Drawing.Size(0, 20);
            this.lSender.TabIndex = 0;
            this.lSender.Click += new System.EventHandler(this.LSender_Click);
            // 
            // tbMessage
            // 
            this.tbMessage.BackColor = System.Drawing.SystemColors.Window;
            this.tbMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMessage.Location = new System.Drawing.Point(0, 22);
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.ReadOnly = true;
            this.tbMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbMessage.Size = new System.Drawing.Size(363, 38);
            this.tbMessage.TabIndex = 1;
            this.tbMessage.Text = "";
            this.tbMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.TBMessage_LinkClicked);
            this.tbMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TBMessage_KeyDown);
            // 
            // lTime
            // 
            this.lTime.AutoSize = true;
            this.lTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.lTime.Location = new System.Drawing.Point(353, 0);
            this.lTime.Name = "lTime";
            this.lTime.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.lTime.Size = new System.Drawing.Size(10, 13);
            this.lTime.TabIndex = 2;
            this.lTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pHeader
            // 
            this.pHeader.Controls.Add(this.lSender);
            this.pHeader.Controls.Add(this.lTime);
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point(0, 0);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(363, 22);
            this.pHeader.TabIndex = 3;
            // 
            // ChatMessageItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tbMessage);
            this.Controls.Add(this.pHeader);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChatMessageItem";
            this.Size = new System.Drawing.Size(363, 60);
            this.pHeader.ResumeLayout(false);
            this.pHeader.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lSender;
        internal RichTextBoxEx tbMessage;
        private System.Windows.Forms.Label lTime;
        private System.Windows.Forms.Panel pHeader;
    }
}
