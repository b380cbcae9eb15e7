using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MIROVIA.Chat.Controls
{
    /// <summary>
    ///     RichTextBox со ссылками, у которых текст отличается от адреса.
    ///     Ссылки запоминаются сами, без CFE_LINK, поэтому работают и под Mono.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        /// <summary>
        ///     Вставленные ссылки: начало, длина и LinkText вида "текст (адрес)"
        /// </summary>
        private readonly List<Tuple<int, int, string>> _links = new List<Tuple<int, int, string>>();

        public RichTextBoxEx()
        {
            DetectUrls = false;
        }

        /// <summary>
        ///     Вставляет в позицию position текст text, показанный как ссылка на hyperlink
        /// </summary>
        public void InsertLink(string text, string hyperlink, int position)
        {
            Select(position, 0);
            var font = SelectionFont ?? Font;
            var color = SelectionColor;
            SelectedText = text;
            Select(position, text.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(font, font.Style | FontStyle.Underline);
            Select(position + text.Length, 0);
            SelectionColor = color;
            SelectionFont = font;
            _links.Add(Tuple.Create(position, text.Length, text + " (" + hyperlink + ")"));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (TextLength == 0)
                _links.Clear();
            base.OnTextChanged(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var index = GetCharIndexFromPosition(e.Location);
            var link = _links.FirstOrDefault(l => index >= l.Item1 && index < l.Item1 + l.Item2);
            if (link != null)
                OnLinkClicked(new LinkClickedEventArgs(link.Item3));
        }
    }
}
