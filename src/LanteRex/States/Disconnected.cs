/*
 * Connection state shown while disconnected, with a Connect button. The error constructor adds a
 * prefix to the label and shows the error message in the tooltip. Execute switches the main form
 * to a new Connecting state and runs it immediately.
 */
using System;
using System.ServiceModel;
using MIROVIA.Chat.Controls;
using MIROVIA.Chat.Properties;
using MIROVIA.Chat.Service.Contracts;

namespace LanteRex.States
{
    internal class Disconnected : ConnectionStateObject
    {
        #region Debug

        private readonly Exception _error;

        public Exception Error
        {
            get { return _error; }
        }

        #endregion

        #region Constructors

        public Disconnected()
        {
            ButtonText = Strings.Connect;
            LabelText = Strings.Disconnected;
            ToolTipText = string.Empty;
            State = ChatConnectionState.Disconnected;
        }

        public Disconnected(Exception error)
            : this()
        {
            _error = error;
            // The prefix goes in front of the Disconnected text that this() has already set.
            LabelText = Strings.DueTo + LabelText;
            ToolTipText = error.Message;
            // For a logon fault, the fault detail's message replaces the exception's own message
            // in the tooltip.
            if (error is FaultException<LogonFault>)
                ToolTipText = (error as FaultException<LogonFault>).Detail.Message;
        }

        #endregion

        public override void Execute()
        {
            MainForm.MainFormInstance.CurrentState = new Connecting();
            // The new state is read back through CurrentState and executed, which starts the
            // background connection attempt.
            MainForm.MainFormInstance.CurrentState.Execute();
        }
    }
}
