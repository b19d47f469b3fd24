/*
 * Hosts a sequence of WizardClient pages in one window and shows one page at a time inside the
 * client panel. The Next and Back buttons call NextPage and prevPage, and both go through
 * changePage. changePage hands the leaving page's ForNextWindow object to the arriving page, swaps
 * the displayed control, refreshes the buttons and titles from the new page, and then calls its
 * Start. Pages added before the form loads are shown starting at index 0, and with an empty list
 * the load does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Mineria.WizardLib.Properties;

namespace Mineria.WizardLib
{
	public partial class FrmWizardFrame : Form
	{
		#region Properties
		
		private int	currentActiveIndex = 0;
		public int	CurrentActiveIndex {
			get { return currentActiveIndex; }
			set {
				// Assignments outside 0 to Pages.Count-1 are ignored and the old index is kept;
				// with three pages, setting 3 or -1 leaves the index unchanged.
				currentActiveIndex = (value < Pages.Count && value >=0) ? value : currentActiveIndex;
			}
		}
		
		public List<WizardClient> Pages;
		
		#endregion

		public FrmWizardFrame()
		{
			InitializeComponent();
			
			Pages = new List<WizardClient>();
		}
		
		
		void FrmWizardFrame_Load(object sender, EventArgs e)
		{
			// On load, page 0 is shown through changePage(0), and because the current index is
			// still 0, page 0 receives its own ForNextWindow value.
			if(Pages.Count < 1)
				return;
			
			pnlClient.Controls.Add(Pages[0]);
			changePage(0);
		}
		
		void pnlClient_ControlAdded(object sender, ControlEventArgs e)
		{
		}
		
		public void NextPage()
		{
			// Moving forward needs the current page's RequestForNext to return true; on the last
			// page nothing happens even when it does.
			if(Pages[currentActiveIndex].RequestForNext())
				if(CurrentActiveIndex < Pages.Count - 1)
					changePage(CurrentActiveIndex + 1);
		}

		void prevPage()
		{
			// Going back skips RequestForNext, and at index 0 nothing happens.
			if(CurrentActiveIndex > 0)
				changePage(CurrentActiveIndex - 1);
		}

		void changePage(int number)
		{
			// The object is read before the index changes, so it comes from the page being left;
			// this also holds when going back, so the earlier page receives the later page's
			// object.
			object instance = Pages[CurrentActiveIndex].ForNextWindow; 	//Angabe, welches Objekt an den nächsten Client weitergerecht werden soll.
			
			CurrentActiveIndex = number;								//change die Seite
			
			Pages[CurrentActiveIndex].SetFromLastWindow(instance); 		//beim neuen Client kommt das gewünschte Objekt an.
			
			pnlClient.Controls.Clear();
			pnlClient.Controls.Add(Pages[CurrentActiveIndex]);

			UpdateButtons();
			
			// Start runs only after the buttons and titles have been taken from the page, so
			// property changes made inside Start appear only after another UpdateButtons call.
			Pages[number].Start(); //rufen die Start-Methode im neuen Client
		}

		#region Button-Click-Events (Weiter, Zurück, Abbrechen):
		
		void btNext_Click(object sender, EventArgs e)
		{
			NextPage();
		}
				
		void btBack_Click(object sender, EventArgs e)
		{
			prevPage();
		}
		
		void btCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		#endregion
		
		#region UpdateButtons()
		
		public void UpdateButtons()
		{
			int active = CurrentActiveIndex;
			
			pnlClient.Controls.Clear();
			pnlClient.Controls.Add(Pages[CurrentActiveIndex]);
			
			// next button
			btNext.Visible = Pages[active].BtNextVisible;
			btNext.Enabled = Pages[active].BtNextEnable;
			// cancel button
			btCancel.Visible = Pages[active].BtCancelVisible;
			btCancel.Enabled = Pages[active].BtCancelEnable;
			// The Cancel text is chosen by the calling thread's culture, and on the last page it
			// reads as finish instead of cancel.
			if (Thread.CurrentThread.CurrentCulture.Name == "de-DE")
				btCancel.Text = currentActiveIndex == (Pages.Count - 1) ? Resources.stFinishGer : Resources.stCancelGer;
			else
				btCancel.Text = currentActiveIndex == (Pages.Count - 1) ? Resources.stFinish : Resources.stCancel;
			
			// back button
			btBack.Visible = (active >0) ? Pages[active].BtBackVisible :false;
			// The visibility line above ignores the page's BtBackVisible on index 0, so Back is
			// hidden on the first page, while its enabled state still comes from the page.
			btBack.Enabled = Pages[active].BtBackEnable;
			
			// top panel
			pnlTop.Visible = Pages[active].TitleVisible;
			lbHeadline.Text = Pages[active].Headline;
			lbSubtitle.Text = Pages[active].Subtitle;
		}
		
		#endregion
		
		void btFinish_Click(object sender, EventArgs e)
		{
			Close();	//close the dialog
		}
	}
}
