/*
 * Dialog that shows the live chat formatter settings in a PropertyGrid. The apply button checks
 * the time format, pushes the values through Save and closes; a bad format keeps the dialog open
 * with an error.
 */
namespace LanteRex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class SettingsForm : Form
    {
        private IContainer components = null;
        private PropertyGrid propertyGrid1;
        private Button button1;

        public SettingsForm()
        {
            this.InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // The grid edits this object in place, so changes reach MainForm.ChatSettings.Formater
            // at once but reach ChatFormatter only through Save.
            this.propertyGrid1.SelectedObject = MainForm.ChatSettings.Formater;
            base.Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // This is a test format only. string.Format throws FormatException for a malformed
                // pattern, which skips Save and Close.
                string.Format(MainForm.ChatSettings.Formater.TimeFormat, DateTime.Now);
                MainForm.ChatSettings.Formater.Save();
                base.Close();
            }
            catch (FormatException)
            {
                MessageBox.Show("Введенный формат времени не верен", "Формат не верен", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.propertyGrid1 = new PropertyGrid();
            this.button1 = new Button();
            this.SuspendLayout();
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new Size(286, 320);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            this.button1.Dock = DockStyle.Bottom;
            this.button1.Location = new Point(0, 320);
            this.button1.Name = "button1";
            this.button1.Size = new Size(286, 50);
            this.button1.TabIndex = 1;
            this.button1.Text = "Применить";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(286, 370);
            base.Controls.Add(this.propertyGrid1);
            base.Controls.Add(this.button1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "GT_ChatSettings";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "Настройки";
            base.Load += new EventHandler(this.SettingsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
