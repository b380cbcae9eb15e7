/*
 * Shows one chat record as a header with sender and time above a read-only rich text body, and
 * forwards user actions to the owning ChatMessages. Setting Formatter and then Message fills the
 * labels and body; changing Formatter later re-renders the current message. Once the item is
 * placed in a ChatMessages parent, it takes that parent's context menus. Mouse-downs and shortcut
 * keys put this item into the menus' Tag, so menu commands know which message they act on.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MIROVIA.Chat.Controls
{
    /// <summary>
    /// Элемент содержащий сообщение чата.
    /// </summary>
    public partial class ChatMessageItem : UserControl
    {
        /// <summary>
        /// Родительский элемент.
        /// </summary>
        public ChatMessages MessagesOwner { get; private set; }

        /// <summary>
        /// Сообщение.
        /// </summary>
        private LanteRex.GTAChatRecord _message;
        public LanteRex.GTAChatRecord Message
        {
            get { return _message; }
            private set
            {
                // A null record is ignored, so the previous content stays on screen.
                if (value == null)
                    return;
                _message = value;
                lSender.Font = LanteRex.ChatFormatter.LoginFont;
                lSender.ForeColor = LanteRex.ChatFormatter.LoginColor;
                lSender.Text = value.From;
                lTime.Font = LanteRex.ChatFormatter.TimeFont;
                lTime.ForeColor = LanteRex.ChatFormatter.TimeColor;
                // Formatter supplies both the time string and the body text, which is why the
                // constructor sets Formatter before Message.
                lTime.Text = Formatter.GetTimeString(value);
                // Both labels are AutoSize, so the header takes the taller of the two and neither
                // is clipped.
                pHeader.Height = Math.Max(lSender.Height, lTime.Height);
                tbMessage.Clear();
                Formatter.insertText(tbMessage, value);
            }
        }

        /// <summary>
        /// Форматтер текста.
        /// </summary>
        private LanteRex.ChatFormatter _formatter;
        public LanteRex.ChatFormatter Formatter
        {
            get { return _formatter; }
            set
            {
                _formatter = value;
                if (value != null)
                    tbMessage.Font = LanteRex.ChatFormatter.DefaultTextFont;
                // Assigning the message to itself runs the setter again, redrawing it with the new
                // formatter.
                if (Message != null)
                    Message = Message;
            }
        }

        /// <summary>
        /// Инициализация экземпляра.
        /// </summary>
        public ChatMessageItem()
        {
            InitializeComponent();
            // Covers the direct children (body and header) and the header's labels, so a press
            // anywhere in the item marks it as the menu target.
            foreach (Control c in Controls.Cast<Control>().Concat(pHeader.Controls.Cast<Control>()))
                c.MouseDown += c_MouseDown;
			this.tbMessage.MouseWheel += TBMessage_MouseWheel;
        }

        void c_MouseDown(object sender, MouseEventArgs e)
        {
            // MessagesOwner is only set in OnParentChanged, so this relies on the item already
            // having a parent.
            MessagesOwner.TextOperations.Tag = MessagesOwner.MessageOperations.Tag = this;
        }

        /// <summary>
        /// Инициализация экземпляра с указанием сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="formatter">Форматтер текста.</param>
        public ChatMessageItem(LanteRex.GTAChatRecord message, LanteRex.ChatFormatter formatter)
            : this()
        {
            Formatter = formatter;
            Message = message;
        }

		private void TBMessage_MouseWheel(object sender, MouseEventArgs e)
		{
			if (this.Parent is FlowLayoutPanel)
			{
				var panel = this.Parent as FlowLayoutPanel;

				// Integer division rounds the delta down to whole multiples of 60: a delta of 120
				// gives 120, a delta of 50 gives 0. The sign is then flipped, so wheel-up
				// (positive delta) scrolls the panel up.
				int step = 60 * Math.Abs(e.Delta / 60);
				step = e.Delta < 0 ? step : -step;

				// The scroll only moves when the new value stays within 0 and below Maximum.
				// Otherwise the wheel step is dropped rather than clamped.
				if (panel.VerticalScroll.Value + step >= 0 && panel.VerticalScroll.Value + step < panel.VerticalScroll.Maximum)
				{
					panel.VerticalScroll.Value += step;
				}
			}
		}

        /// <summary>
        /// Предпочтительная высота компонента.
        /// </summary>
        public int PrefferedHeight
        {
            // Header height plus the body's wrapped text height at its current width, plus 10; for
            // example 22 + 38 + 10 = 70.
            get { return pHeader.Height + tbMessage.GetPreferredSize(new System.Drawing.Size(tbMessage.Width, 0)).Height + 10; }
        }

        /// <summary>
        /// Подбирает оптимальный размер, чтобы высота была достаточного размера для отображения сообщения.
        /// </summary>
        public void BestFit()
        {
            Height = PrefferedHeight;
        }

        /// <summary>
        /// Обработчик события клика по заголовку.
        /// </summary>
        /// <param name="sender">Отправитель события.</param>
        /// <param name="e">Параметры события.</param>
        private void LSender_Click(object sender, EventArgs e)
        {
            MessagesOwner.OnSenderClicked(this);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                // The cast requires the parent to be a ChatMessages.
                MessagesOwner = (ChatMessages)Parent;
                tbMessage.ContextMenuStrip = MessagesOwner.TextOperations;
                pHeader.ContextMenuStrip = lSender.ContextMenuStrip = lTime.ContextMenuStrip = MessagesOwner.MessageOperations;
            }
        }

        void TBMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            MessagesOwner.OnLinkClicked(this, e.LinkText);
        }

        void TBMessage_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.Q)
                {
                    // The target is set before PerformClick so the Quote handler sees this
                    // message; Ctrl+C below does the same for Copy.
                    MessagesOwner.CMS_Operating.Tag = this;
                    MessagesOwner.MI_Quote.PerformClick();
                }
                if (e.Control && e.KeyCode == Keys.C)
                {
                    MessagesOwner.CMS_Operating.Tag = this;
                    MessagesOwner.MI_Copy.PerformClick();
                }
            }
            catch (Exception) { }
        }

        private void TBMessage_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
        }

        private void TBMessage_MouseEnter(object sender, EventArgs e)
        {
        }

    }
}
