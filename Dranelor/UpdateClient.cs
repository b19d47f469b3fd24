/*
 * Second wizard page. It takes the path handed on by the previous page. On Start it opens the
 * device, asks for a restart in bootloader mode if the device does not answer as one, and starts
 * an asynchronous update. A 100 ms timer then copies the bootloader's Status step and percentage
 * into the label and progress bar. It does this until a fault or the Finished step stops it, and
 * on Finished the device is reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mineria;
using Mineria.WizardLib;

namespace Dranelor
{
    /// <summary>
    /// Loads the file from the last page into the DigiSky device and shows the update's progress.
    /// </summary>
    public class UpdateClient : WizardClient
    {
        #region FIELDS

        private string filename;
        private DigiSkyBootloader bootloader;
        private Label lbStatus;
        private ProgressBar pbProgress;
        private Timer timer;

        #endregion

        public UpdateClient()
        {
            InitializeComponent();
            Headline = "Firmware update";
            Subtitle = "The firmware is loaded into the DigiSky device.";
        }

        // METHODS
        #region public

        public override void SetFromLastWindow(object instance)
        {
            // The cast throws if the previous page handed on anything but a string or null.
            filename = (string)instance;
        }

        public override void Start()
        {
            bootloader = new DigiSkyBootloader();
            if (!bootloader.CheckRightDevice())
            {
                // The restart drops the connection, so a fresh object is opened to reach the
                // device in its new mode.
                bootloader.RestartInBootloaderMode();
                bootloader = new DigiSkyBootloader();
            }
            // If the device still does not answer, the timer never starts and this message stays.
            if (!bootloader.CheckRightDevice())
            {
                lbStatus.Text = "No DigiSky device answers.";
                return;
            }
            bootloader.StartAsyncFirmwareUpdate(filename);
            timer.Start();
        }

        #endregion

        #region private

        private void InitializeComponent()
        {
            lbStatus = new Label();
            lbStatus.Location = new Point(20, 20);
            lbStatus.Size = new Size(580, 40);
            pbProgress = new ProgressBar();
            pbProgress.Location = new Point(20, 70);
            pbProgress.Size = new Size(580, 23);
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
            Controls.Add(lbStatus);
            Controls.Add(pbProgress);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            lbStatus.Text = bootloader.Status.Step.ToString();
            // Percentage is taken as a fraction, so 0.42 shows as 42; the bar's range is 0 to 100.
            pbProgress.Value = (int)(bootloader.Status.Percentage * 100);
            // A fault is checked before Finished, so its message replaces the step name.
            if (bootloader.Status.FaultOccured)
            {
                timer.Stop();
                lbStatus.Text = bootloader.Status.Message;
            }
            else if (bootloader.Status.Step == UsbHidBootloader.Step.Finished)
            {
                timer.Stop();
                bootloader.ResetDevice();
                lbStatus.Text = "The firmware update is done.";
            }
        }

        #endregion
    }
}
