/*
 * A WPF user control that shows the local time in 12-hour form, refreshed about once a second
 * while running. A BackgroundWorker loops on its own thread, sleeping one second and then
 * reporting progress, and each report runs ProgressChanged, which reads DateTime.Now and writes
 * the text block. Start and Stop set the shared _running flag, and when the loop ends
 * RunWorkerCompleted restarts it if _running is true.
 */
namespace NinjaLogOut.UserControls.Clock
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Controls;

    public partial class Clock : UserControl
    {
        private readonly BackgroundWorker _backGroundWorker;
        /// <summary>
        /// Desired state, kept apart from IsBusy, since the worker stays busy after Stop until its
        /// current sleep ends.
        /// </summary>
        private bool _running;
        public Clock()
        {
            InitializeComponent();            
            // Stays blank until the first report, about one second after Start.
            txtTimerText.Text = string.Empty;            
            _backGroundWorker = new BackgroundWorker {WorkerSupportsCancellation = true, WorkerReportsProgress = true};
            _backGroundWorker.DoWork += DoWork;
            _backGroundWorker.ProgressChanged += ProgressChanged;
            _backGroundWorker.RunWorkerCompleted += RunWorkerCompleted;
        }

        public void Start()
        {
            _running = true;
            // Starting a worker that is already running throws, so a repeated Start is ignored;
            // a Start while a stopped worker finishes its last second is taken up in RunWorkerCompleted.
            if (!_backGroundWorker.IsBusy)
            {
                _backGroundWorker.RunWorkerAsync();
            }
        }

        public void Stop()
        {
            _running = false;
            // CancelAsync only sets CancellationPending, so one more report and update may still
            // arrive.
            _backGroundWorker.CancelAsync();
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DateTime currentDate = DateTime.Now;
            int hours = currentDate.Hour;
            string amPm = "am";
            // Example: hour 0 gives 12 am, hour 12 gives 12 pm, hour 15 gives 3 pm.
            if (hours >= 12)
            {
                hours = currentDate.Hour > 12 ? currentDate.Hour - 12 : 12;
                amPm = "pm";
            }
            if (hours == 0)
            {
                hours = 12;
            }

            // Pads single digits, so 3 becomes "03".
            var hoursString = (hours < 10 ? "0" : string.Empty) + hours;

            string minutes = (currentDate.Minute < 10 ? "0" : string.Empty) + currentDate.Minute;

            string seconds = (currentDate.Second < 10 ? "0" : string.Empty) + currentDate.Second;

            txtTimerText.Text = string.Format("{0}:{1}:{2} {3}", hoursString, minutes, seconds, amPm);
        }

        /// <summary>
        /// Runs on the thread that called Start, as ProgressChanged does.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_running)
            {
                _backGroundWorker.RunWorkerAsync();
            }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            var timeInterval = new TimeSpan(0, 0, 0, 1);
            while (!_backGroundWorker.CancellationPending)
            {
                Thread.Sleep(timeInterval);
                // ProgressChanged ignores the percentage; the report only triggers a redraw.
                _backGroundWorker.ReportProgress(100);
            }
        }
        
    }
}
