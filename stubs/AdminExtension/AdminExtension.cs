// Stand-in for the admin extension, a separate product that the chat finds beside its exe (MainForm imports
// an IExtension). Its one item in Главное lists the rooms open in the main window.
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using LanteRex;

namespace AdminExtension
{
    [Export(typeof(IExtension))]
    public class AdminExtension : IExtension
    {
        public ToolStripMenuItem GetMainMenuItem()
        {
            var item = new ToolStripMenuItem("Администрирование: комнаты");
            item.Click += (s, e) => MessageBox.Show(
                string.Join("\n", MainForm.Rooms.Keys.Select(r => r.RoomName + ": " + r.Records.Count)),
                "Комнаты");
            return item;
        }
    }
}
