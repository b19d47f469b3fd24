/*
 * First wizard page: a path box plus a Browse button that fills it from a file dialog.
 * RequestForNext returns true only when the text names an existing file, and then stores that path
 * in ForNextWindow for the next page.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mineria.WizardLib;

namespace Dranelor
{
    /// <summary>
    /// Asks for the Intel HEX file and hands its path to the next page.
    /// </summary>
    public class FileClient : WizardClient
    {
        #region FIELDS

        private TextBox tbPath;
        private Button btBrowse;

        #endregion

        public FileClient()
        {
            InitializeComponent();
            Headline = "Firmware file";
            Subtitle = "Choose the Intel HEX file to load into the DigiSky device.";
        }

        // METHODS
        #region public

        public override bool RequestForNext()
        {
            // File.Exists is false for empty text and for a directory, so either keeps the page
            // from answering true.
            if (!File.Exists(tbPath.Text))
                return false;
            // Set only on success, so a rejected path leaves whatever an earlier successful call
            // stored.
            ForNextWindow = tbPath.Text;
            return true;
        }

        #endregion

        #region private

        private void InitializeComponent()
        {
            tbPath = new TextBox();
            tbPath.Location = new Point(20, 20);
            tbPath.Size = new Size(480, 20);
            btBrowse = new Button();
            btBrowse.Location = new Point(510, 18);
            btBrowse.Text = "Browse...";
            btBrowse.Click += new EventHandler(btBrowse_Click);
            Controls.Add(tbPath);
            Controls.Add(btBrowse);
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The HEX entry comes first, so the dialog opens with it; the second entry admits any
            // file.
            dialog.Filter = "Intel HEX (*.hex)|*.hex|All files (*.*)|*.*";
            // On Cancel the box keeps its text.
            if (dialog.ShowDialog() == DialogResult.OK)
                tbPath.Text = dialog.FileName;
        }

        #endregion
    }
}
