using System;
using System.Windows.Forms;
using Mineria.WizardLib;

namespace Dranelor
{
    public static class Program
    {
        // METHODS
        #region public

        [STAThread]
        public static void Main()
        {
            Application.Run(CreateWizard());
        }

        // The firmware update wizard: the file page, then the update page.
        public static FrmWizardFrame CreateWizard()
        {
            FrmWizardFrame wizard = new FrmWizardFrame();
            wizard.Pages.Add(new FileClient());
            wizard.Pages.Add(new UpdateClient());
            return wizard;
        }

        #endregion
    }
}
