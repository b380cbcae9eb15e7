/*
 * Runs the wait-then-reconnect step of the connection states: Execute starts a 20-second delay,
 * then calls the inherited Reconnect, and CompleteRecconection moves the main form to Connected,
 * or to a fresh Reconnecting that starts its own wait if ConnectingError is set. Three flags and
 * one token tie the steps together. A second Execute during the delay cancels and switches to
 * Disconnected. Once the delay has ended, further Execute calls do nothing. While waiting, the
 * button and label texts show the seconds left. In admins mode a failed attempt also shows a tray
 * balloon.
 */
namespace LanteRex.States
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using MIROVIA.Chat;

    internal class Reconnecting : Connecting
    {
        /// <summary>
        /// Set when the delay starts, so that the next Execute call cancels instead of starting a
        /// second delay.
        /// </summary>
        private bool _executing;

        private readonly CancellationTokenSource _cs;

        /// <summary>
        /// Set when the delay finishes, and from then on Execute returns at once.
        /// </summary>
        private bool _reconnecting;

        private static readonly TimeSpan s_delta = TimeSpan.FromSeconds(20);

        public Reconnecting()
            : base()
        {
            _cs = new CancellationTokenSource();
            State = ChatConnectionState.Reconnecting;
            ButtonText = Messages.ReconnectingButtonText;
            LabelText = Messages.ReconnectingLabelText;

        }

        private string _buttonText, _labelText;

        private TimeSpan _reconnectionTime;

        /// <summary>
        /// Whole seconds from now until the target time of day, with the fraction dropped (12.7
        /// gives 12); once the target has passed it is zero or less, and the getters then append
        /// nothing.
        /// </summary>
        private int getReconnSeconds()
        {
            return (int)(_reconnectionTime - DateTime.Now.TimeOfDay).TotalSeconds;
        }

        public override string ButtonText
        {
            get
            {
                return _buttonText + (getReconnSeconds() > 0 ? getReconnSeconds().ToString() : "");
            }
            protected set
            {
                _buttonText = value;
            }
        }
        public override string LabelText
        {
            get
            {
                return _labelText + (getReconnSeconds() > 0 ? getReconnSeconds().ToString() : "");
            }
            protected set
            {
                _labelText = value;
            }
        }

        public override void Execute()
        {
            if (_reconnecting)
                return;
            if (_executing)
            {
                // cancel reconnection;
                _cs.Cancel();
                MainForm.MainFormInstance.CurrentState = new Disconnected();
                return;
            }

            _executing = true;
            _reconnectionTime = DateTime.Now.TimeOfDay.Add(s_delta);
            // Thread.Sleep does not watch the token, so a cancel that arrives after the delay has
            // started does not stop it. The checks on CurrentState and IsCancellationRequested
            // further down are what keep a cancelled state from reconnecting. Each continuation
            // runs only if the one before it ran to completion.
            Task.Factory.StartNew(() => Thread.Sleep(s_delta),
                                  _cs.Token,
                                  TaskCreationOptions.LongRunning,
                                  TaskScheduler.Default)
                .ContinueWith((t) => _reconnecting = true, TaskContinuationOptions.OnlyOnRanToCompletion)
                .ContinueWith((t) =>
                {
                    // Skip the reconnect if the form has meanwhile moved to another state, such as
                    // Disconnected after a cancel.
                    if (MainForm.MainFormInstance.CurrentState != this)
                        return;
                    this.Reconnect();
                },
                TaskContinuationOptions.OnlyOnRanToCompletion)
                .ContinueWith(CompleteRecconection, TaskContinuationOptions.OnlyOnRanToCompletion);
        }


        /// <summary>
        /// Runs after the reconnect step. A cancel ends it here; otherwise the inherited
        /// ConnectingError picks the next state.
        /// </summary>
        protected void CompleteRecconection(Task t)
        {
            if (_cs.IsCancellationRequested)
                return;
            if (ConnectingError == null)
                MainForm.MainFormInstance.CurrentState = new Connected();
            else
            {
                // The new instance has its own token and flags, so Execute starts a new 20-second
                // countdown.
                var r = new Reconnecting();
                MainForm.MainFormInstance.CurrentState = r;
                r.Execute();
                if (ChatFormatter.AdminsMode)
                    this.notifyFailedReconnection(ConnectingError);
            }
        }

        private void notifyFailedReconnection(Exception ex)
        {
            // Called from a task continuation, so the call is re-posted to the form's UI thread
            // before the tray icon is touched.
            if (MainForm.MainFormInstance.InvokeRequired)
            {
                MainForm.MainFormInstance.BeginInvoke(new Action(() =>
                {
                    this.notifyFailedReconnection(ex);
                }));
                return;
            }
            var ni = MainForm.MainFormInstance.notifyIcon1;
            ni.Visible = true;// will not work w/o this anyway
            AggregateException ax = ex as AggregateException;
            String text = ex.Message;
            // For an AggregateException, each inner message follows on its own line.
            if (ax != null)
                text += "\n" + String.Join("\n", ax.InnerExceptions.Select((exx) => exx.Message));
            ni.BalloonTipIcon = ToolTipIcon.Error;
            ni.Icon = MainForm.MainFormInstance.Icon;
            ni.BalloonTipText = text;
            ni.BalloonTipTitle = Messages.FailedReconnectionNotificationTitle;
            ni.ShowBalloonTip(60000);
        }
    }
}
