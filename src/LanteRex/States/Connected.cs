/*
 * Connection state shown while connected, with a Disconnect button. Its Execute disconnects the
 * chat client on a background task and then sets the main form's current state to a new
 * Disconnected.
 */
using System.Threading.Tasks;
using MIROVIA.Chat.Controls;
using MIROVIA.Chat.Properties;

namespace LanteRex.States
{
    internal class Connected : ConnectionStateObject
    {
        public Connected()
        {
            ButtonText = Strings.Disconnect;
            ToolTipText = string.Empty;
            LabelText = Strings.Connected;
            State = ChatConnectionState.Connected;
        }

        /// <summary>
        /// Set on the first Execute, so later calls return at once and never start a second
        /// disconnect.
        /// </summary>
        private bool performed;

        public override void Execute()
        {
            if (performed)
                return;

            performed = true;
            Task.Factory.StartNew(() =>
                                      {
                                          MainForm.ChatClient.SafeDisconnect();
                                          MainForm.MainFormInstance.CurrentState = new Disconnected();
                                      });
        }
    }
}
