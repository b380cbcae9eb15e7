namespace MIROVIA.Chat.Controls
{
    partial class ChatMessages
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CMS_Operating = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MI_Remove = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_Quote = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MI_Autoscroll = new System.Windows.Forms.ToolStripMenuItem();
            this.CMS_Operating.SuspendLayout();
            this.SuspendLayout();
            // 
            // CMS_Operating
            // 
            this.CMS_Operating.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MI_Remove,
            this.MI_Copy,
            this.MI_Quote,
            this.toolStripSeparator1,
            this.MI_Autoscroll});
            this.CMS_Operating.Name = "CMS_Operating";
            this.CMS_Operating.Size = new System.Drawing.Size(186, 98);
            this.CMS_Operating.Opening += new System.ComponentModel.CancelEventHandler(this.CMS_Operating_Opening);
            // 
            // MI_Remove
            // 
            this.MI_Remove.Name = "MI_Remove";
            this.MI_Remove.Size = new System.Drawing.Size(185, 22);
            this.MI_Remove.Text = "Удалить";
            // 
            // MI_Copy
            // 
            this.MI_Copy.Name = "MI_Copy";
            this.MI_Copy.Size = new System.Drawing.Size(185, 22);
            this.MI_Copy.Text = "Копировать (Ctrl+C)";
            // 
            // MI_Quote
            // 
            this.MI_Quote.Name = "MI_Quote";
            this.MI_Quote.Size = new System.Drawing.Size(185, 22);
            this.MI_Quote.Text = "Цитировать (Ctrl+Q)";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
            // 
            // MI_Autoscroll
            // 
            this.MI_Autoscroll.Checked = true;
            this.MI_Autoscroll.CheckOnClick = true;
            this.MI_Autoscroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MI_Autoscroll.Name = "MI_Autoscroll";
            this.MI_Autoscroll.Size = new System.Drawing.Size(185, 22);
            this.MI_Autoscroll.Text = "Автопрокрутка";
            // 
            // ChatMessages
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(310, 251);
            this.WrapContents = false;
            this.CMS_Operating.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem MI_Remove;
        private System.Windows.Forms.ToolStripMenuItem MI_Autoscroll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ContextMenuStrip CMS_Operating;
        internal System.Windows.Forms.ToolStripMenuItem MI_Copy;
        internal System.Windows.Forms.ToolStripMenuItem MI_Quote;
    }
}
