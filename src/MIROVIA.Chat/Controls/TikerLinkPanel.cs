using System.Windows.Forms;

namespace MIROVIA.Chat.Controls
{
    /// <summary>
    ///     Панель тикера комнаты
    /// </summary>
    public class TikerLinkPanel : Panel
    {
        private bool _autoHide;

        public TikerLinkPanel()
        {
            TikerEdit = new TextBox { Dock = DockStyle.Fill };
            // Checked on every edit, so the panel appears as soon as a ticker is typed and hides
            // when it is cleared.
            TikerEdit.TextChanged += (s, e) => applyAutoHide();
            // The text box is added before the label, so it is docked after it and fills the space
            // the label leaves.
            Controls.Add(TikerEdit);
            Controls.Add(new Label { Text = "Тикер:", AutoSize = true, Dock = DockStyle.Left });
        }

        public TextBox TikerEdit { get; private set; }

        public string Tiker
        {
            get { return TikerEdit.Text; }
            set { TikerEdit.Text = value; }
        }

        /// <summary>
        ///     Скрывать панель, пока тикер пуст
        /// </summary>
        public bool AutoHide
        {
            get { return _autoHide; }
            set
            {
                _autoHide = value;
                applyAutoHide();
            }
        }

        private void applyAutoHide()
        {
            // With AutoHide off, Visible is left as it is, so turning it off does not show a
            // hidden panel.
            if (_autoHide)
                Visible = !string.IsNullOrEmpty(Tiker);
        }
    }
}
