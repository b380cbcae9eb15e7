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
        /// Start and Length are character positions in Text; LinkText is what LinkClicked reports,
        /// as "text (hyperlink)".
        /// </summary>
        private class Link
        {
            public int Start;
            public int Length;
            public string LinkText;
            public Font TextFont;
            public Color TextColor;
        }

        private readonly List<Link> _links = new List<Link>();

        public RichTextBoxEx()
        {
            // With detection off, only text inserted through InsertLink acts as a link.
            DetectUrls = false;
            // Mono keeps the formatting only of text set after the handle exists
            CreateHandle();
        }

        /// <summary>
        ///     Вставляет в позицию position текст text, показанный как ссылка на hyperlink
        /// </summary>
        public void InsertLink(string text, string hyperlink, int position)
        {
            Select(position, 0);
            // Font and color are taken before the insertion so that text typed right after the
            // link can get them back. For example, InsertLink("docs", "url", 5) gives Start 5,
            // Length 4 and LinkText "docs (url)".
            var link = new Link { Start = position, Length = text.Length, LinkText = text + " (" + hyperlink + ")", TextFont = SelectionFont ?? Font, TextColor = SelectionColor };
            SelectedText = text;
            Select(position, text.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(link.TextFont, link.TextFont.Style | FontStyle.Underline);
            Select(position + text.Length, 0);
            // The link is added last, so the shift in SelectedText does not move it by its own
            // length.
            _links.Add(link);
        }

        /// <summary>
        ///     Текст, вставленный сразу за ссылкой, получает оформление, что было до ссылки;
        ///     ссылки после заменённого текста сдвигаются вместе с ним
        /// </summary>
        public override string SelectedText
        {
            get { return base.SelectedText; }
            set
            {
                var start = SelectionStart;
                var end = start + SelectionLength;
                var length = TextLength;
                base.SelectedText = value;
                // Links starting at or after the end of the replaced text shift by the change in
                // length. For example, replacing 2 characters with 5 at position 10 moves a link
                // at 20 to 23.
                foreach (var moved in _links.Where(l => l.Start >= end))
                    moved.Start += TextLength - length;
                // A link ending exactly at start means the new text follows it directly, so that
                // text gets the pre-link font and color instead of the blue underline.
                var link = _links.FirstOrDefault(l => l.Start + l.Length == start);
                if (link == null || string.IsNullOrEmpty(value))
                    return;
                Select(start, value.Length);
                SelectionFont = link.TextFont;
                SelectionColor = link.TextColor;
                Select(start + value.Length, 0);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Once the text is empty, no stored position is valid any more.
            if (TextLength == 0)
                _links.Clear();
            base.OnTextChanged(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var index = GetCharIndexFromPosition(e.Location);
            // The range is half-open, so the character right after a link is not part of it.
            var link = _links.FirstOrDefault(l => index >= l.Start && index < l.Start + l.Length);
            if (link != null)
                OnLinkClicked(new LinkClickedEventArgs(link.LinkText));
        }
    }
}
