/*
 * Connection state shown while a connection attempt runs, with dot-animated texts. Execute starts
 * Reconnect once on a background task. Reconnect connects to every available server when backup
 * servers exist, otherwise to the single server, then sets the main form's state to Connected, or
 * to Disconnected carrying the exception.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using MIROVIA.Chat.Controls;
using MIROVIA.Chat.Service.Contracts;

namespace LanteRex.States
{
    internal class Connecting : ConnectionStateObject
    {
        private bool _connecting;

        /// <summary>
        /// Each read advances the dot count, cycling from 1 to 5. Starting from 3, successive reads
        /// add 4, 5, 1, 2 dots.
        /// </summary>
        public override string ButtonText
        {
            get
            {
                dotsCount++;
                if (dotsCount == 6)
                    dotsCount = 1;
                return _buttonText + new string('.', dotsCount);
            }
            protected set
            {
                _buttonText = value;
            }
        }
        /// <summary>
        /// Reading this does not change the count, so it shows as many dots as the latest
        /// ButtonText read.
        /// </summary>
        public override string LabelText
        {
            get
            {
                return _labelText + new string('.', dotsCount);
            }
            protected set
            {
                _labelText = value;
            }
        }

        private string _buttonText;
        private int dotsCount;
        private string _labelText;

        protected Exception ConnectingError { get; set; }

        public Connecting()
        {
            // With a count of 3 the label shows three dots before the first button read.
            dotsCount = 3;
            State = ChatConnectionState.Connecting;
            Interactive = true;
            ButtonText = "Cancel";
            ToolTipText = "";
            LabelText = "Connecting";
        }

        protected void Reconnect()
        {
            try
            {
                if (MainForm.ChatClient.BackupServers.Any())
                {
                    MainForm.ChatClient.ConnectAllAvaliable();
                }
                else
                {
                    MainForm.ChatClient.Connect();
                }
                MainForm.MainFormInstance.CurrentState = new Connected();
            }
            catch (Exception ex)
            {
                // On failure the new Disconnected state carries the exception, so its label and
                // tooltip can show the cause.
                MainForm.MainFormInstance.CurrentState = new Disconnected(ex);
                ConnectingError = ex;
            }
        }

        public override void Execute()
        {
            // Stops repeated Execute calls from starting more than one background connection
            // attempt.
            if (_connecting)
                return;

            _connecting = true;
            Task.Factory.StartNew(Reconnect);
        }
    }
}
