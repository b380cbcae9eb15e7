using System.Windows.Forms;

namespace LanteRex
{
    public interface IExtension
    {
        /// <summary>
        /// Implementers return a WinForms menu item, which ties every extension to
        /// System.Windows.Forms.
        /// </summary>
        ToolStripMenuItem GetMainMenuItem();
    }
}
