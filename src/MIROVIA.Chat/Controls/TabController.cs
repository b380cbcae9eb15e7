using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MIROVIA.Chat.Controls
{
    /// <summary>
    ///     Следит за вкладками комнат: у выбранной снимает метку "[*]" и делает её комнату активной
    /// </summary>
    public class TabController : Component
    {
        private TabControl _tabs;

        public TabController(IContainer container)
        {
            // A null container throws here; once added, the component is disposed together with
            // the container.
            container.Add(this);
        }

        public TabControl Tabs
        {
            get { return _tabs; }
            set
            {
                // The handler is removed from the old control so that a replaced TabControl stops
                // driving the rooms.
                if (_tabs != null)
                    _tabs.SelectedIndexChanged -= tabs_SelectedIndexChanged;
                _tabs = value;
                if (_tabs != null)
                    _tabs.SelectedIndexChanged += tabs_SelectedIndexChanged;
            }
        }

        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selected = _tabs.SelectedTab;
            if (selected != null && selected.Text.StartsWith("[*]"))
                selected.Text = selected.Text.Substring(3);
            // Only the rooms that sit directly on the selected page become active; when no tab is
            // selected, none are.
            foreach (TabPage page in _tabs.TabPages)
                foreach (var room in page.Controls.OfType<ChatRoomControl>())
                    room.Active = page == selected;
        }
    }
}
