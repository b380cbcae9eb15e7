namespace LanteRex
{
    partial class SimpleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TabControl tcRooms;
        private MIROVIA.Chat.Controls.TabController tabController1;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleForm));
            this.tcRooms = new System.Windows.Forms.TabControl();
            this.tabController1 = new MIROVIA.Chat.Controls.TabController(this.components);
            this.SuspendLayout();
            // 
            // tcRooms
            // 
            this.tcRooms.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tcRooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcRooms.Location = new System.Drawing.Point(0, 0);
            this.tcRooms.Name = "tcRooms";
            this.tcRooms.SelectedIndex = 0;
            this.tcRooms.Size = new System.Drawing.Size(352, 463);
            this.tcRooms.TabIndex = 0;
            this.tcRooms.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.tabControl1_ControlAdded);
            // 
            // tabController1
            // 
            this.tabController1.Tabs = this.tcRooms;
            // 
            // SimpleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 463);
            this.Controls.Add(this.tcRooms);
            this.Name = "SimpleForm";
            this.Text = "Chat";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleForm_FormClosing);
            this.Load += new System.EventHandler(this.SimpleForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
