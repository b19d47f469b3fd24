using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mineria.WizardLib;
using Xunit;

namespace Dranelor.Tests
{
    public class WizardTests
    {
        private class Page : WizardClient
        {
            public bool AllowNext = true;
            public object Received;
            public object ReceivedAtStart;

            public override bool RequestForNext() { return AllowNext; }
            public override void SetFromLastWindow(object instance) { Received = instance; }
            /// <summary>
            /// Copying at Start shows what the page had received by the time it started.
            /// </summary>
            public override void Start() { ReceivedAtStart = Received; }
        }

        private static Control find(Form wizard, string name)
        {
            // Find searches nested controls; Single throws when the name is missing or repeated.
            return wizard.Controls.Find(name, true).Single();
        }

        private static void click(Form wizard, string name)
        {
            ((Button)find(wizard, name)).PerformClick();
        }

        [Fact]
        public void WizardShowsPagesAndHandsObjectsOn()
        {
            Page first = new Page { Headline = "First", Subtitle = "One", ForNextWindow = "from first" };
            Page second = new Page { AllowNext = false, ForNextWindow = "from second" };
            Page third = new Page();
            FrmWizardFrame wizard = new FrmWizardFrame();
            wizard.Pages.AddRange(new WizardClient[] { first, second, third });
            // Saved so the finally block restores it even after a failed assertion.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                wizard.Show();
                Assert.Same(first, find(wizard, "pnlClient").Controls.Cast<Control>().Single());
                Assert.Equal("First", find(wizard, "lbHeadline").Text);
                Assert.Equal("One", find(wizard, "lbSubtitle").Text);
                Assert.Equal("Cancel", find(wizard, "btCancel").Text);

                click(wizard, "btNext");
                Assert.Equal("from first", second.ReceivedAtStart);
                click(wizard, "btNext");
                // The second page refused, so the index stays at 1.
                Assert.Equal(1, wizard.CurrentActiveIndex);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Called so the captions are read again under the new culture.
                wizard.UpdateButtons();
                Assert.Equal("Abbrechen", find(wizard, "btCancel").Text);

                second.AllowNext = true;
                click(wizard, "btNext");
                Assert.Equal("from second", third.ReceivedAtStart);
                // On the last page the cancel button becomes the finish button.
                Assert.Equal("Fertig stellen", find(wizard, "btCancel").Text);
                Thread.CurrentThread.CurrentCulture = culture;
                wizard.UpdateButtons();
                Assert.Equal("Finish", find(wizard, "btCancel").Text);

                click(wizard, "btBack");
                Assert.Same(second, find(wizard, "pnlClient").Controls.Cast<Control>().Single());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                wizard.Close();
            }
        }

        [Fact]
        public void ProgramWizardUpdatesTheDeviceFromTheChosenFile()
        {
            using (StandIn device = new StandIn())
            {
                FrmWizardFrame wizard = Program.CreateWizard();
                wizard.Show();
                click(wizard, "btNext");
                // The empty path fails File.Exists, so the wizard stays on the first page.
                Assert.Equal(0, wizard.CurrentActiveIndex);

                // The file page holds a single TextBox, so Single finds the path box.
                wizard.Pages[0].Controls.OfType<TextBox>().Single().Text = BootloaderTests.HexFile(BootloaderTests.Firmware);
                click(wizard, "btNext");
                Label status = wizard.Pages[1].Controls.OfType<Label>().Single();
                // DoEvents lets the WinForms timer tick; the loop waits up to 200 × 50 ms, ten
                // seconds.
                for (int i = 0; i < 200 && status.Text != "The firmware update is done."; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal("The firmware update is done.", status.Text);
                Assert.Contains("0x08 reset, application mode", device.Lines);

                click(wizard, "btCancel");
                // On the last page the button closes and disposes the frame.
                Assert.True(wizard.IsDisposed);
            }
        }
    }
}
