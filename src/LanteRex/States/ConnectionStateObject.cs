/*
 * Base for the connection states: each gives texts for the button, label and tooltip, a
 * ChatConnectionState value and an Interactive flag, and Execute carries out that state's action.
 */
using MIROVIA.Chat.Controls;

namespace LanteRex.States
{
    internal abstract class ConnectionStateObject
    {
        public abstract void Execute();
        public virtual string ButtonText { get; protected set; }
        public virtual string LabelText { get; protected set; }
        public virtual string ToolTipText { get; protected set; }
        public ChatConnectionState State { get; protected set; }
        public bool Interactive { get; protected set; }
    }
}
