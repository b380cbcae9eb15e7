namespace MIROVIA.Chat.Controls.News
{
	using System.Drawing;
	using System.Windows.Forms;

	using MIROVIA.Chat.Service.Contracts.News;

	/// <summary>
	///     Заголовок, время и полный текст новости
	/// </summary>
	public class NewsFullTextBrowser :
		UserControl
	{
		private readonly RichTextBoxEx _text = new RichTextBoxEx { Dock = DockStyle.Fill, ReadOnly = true };
		private ChatNewsHeadline _newsHeadline;

		public NewsFullTextBrowser()
		{
			Controls.Add(_text);
		}

		public ChatNewsHeadline NewsHeadline
		{
			get { return _newsHeadline; }
			set
			{
				_newsHeadline = value;
				_text.Clear();
				if (value == null)
					return;
				_text.Text = value.Title + "\n" + value.Time.ToLocalTime().ToString("g") + "\n\n" + value.FullText;
				// The text begins with the title, so characters 0 to Title.Length are exactly the
				// title, which is set bold at 12 pt; Title must not be null.
				_text.Select(0, value.Title.Length);
				_text.SelectionFont = new Font(Font.FontFamily, 12f, FontStyle.Bold);
				// Collapsing the selection to the start leaves nothing highlighted.
				_text.Select(0, 0);
			}
		}
	}
}
