namespace MIROVIA.Chat.Controls.News
{
	using System;
	using System.Windows.Forms;

	using MIROVIA.Chat.Service.Contracts.News;

	/// <summary>
	///     Заголовки новостей тикера; двойной щелчок открывает полный текст
	/// </summary>
	public class ChatNewsList :
		UserControl
	{
		private readonly ListView _headlines = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private LanteRex.ChatNewsContainer _news;

		public ChatNewsList()
		{
			_headlines.Columns.Add("Время", 120);
			_headlines.Columns.Add("Заголовок", 380);
			_headlines.ItemActivate += (s, e) =>
			{
				// Each selected row opens its own window; Tag always holds the ChatNewsHeadline
				// that the News setter stored there.
				foreach (ListViewItem item in _headlines.SelectedItems)
					new NewsFullTextForm { Headline = (ChatNewsHeadline)item.Tag }.Show();
			};
			Controls.Add(_headlines);
		}

		public event EventHandler ContainerChanged;

		public LanteRex.ChatNewsContainer News
		{
			get { return _news; }
			set
			{
				_news = value;
				// The list is cleared before the null check, so assigning null empties it;
				// ContainerChanged is raised in every case, including for null.
				_headlines.Items.Clear();
				if (value != null)
					foreach (var headline in value.Headlines)
						_headlines.Items.Add(new ListViewItem(new[] { headline.Time.ToLocalTime().ToString("g"), headline.Title }) { Tag = headline });
				if (ContainerChanged != null)
					ContainerChanged(this, EventArgs.Empty);
			}
		}
	}
}
