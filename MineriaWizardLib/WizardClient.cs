/*
 * Base user control for one wizard page. It holds the settings the hosting FrmWizardFrame reads to
 * set up its Next, Back and Cancel buttons and its title panel, plus three virtual hooks the frame
 * calls while navigating. A derived page overrides RequestForNext to block moving forward,
 * SetFromLastWindow to receive the object the previous page left in ForNextWindow, and Start to
 * run once the page is shown. The frame reads these settings only when it switches pages or when
 * its UpdateButtons is called.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Mineria.WizardLib
{
	public class WizardClient : System.Windows.Forms.UserControl
	{
		#region Properties

		// components
		
		private bool		PropBtNextVisible;
		private bool		PropBtNextEnable;
		private bool		PropBtBackVisible;
		private bool		PropBtBackEnable;
		/// <summary>
		/// Cancel starts visible and enabled here, while the other flags are set to true in the
		/// constructors.
		/// </summary>
		private bool		PropBtCancelVisible	= true;
		private bool		PropBtCancelEnable	= true;
		/// <summary>
		/// DefaultValue true matches what the constructors assign, so the designer treats true as
		/// the default and writes out only false.
		/// </summary>
		[Category("Wizard"), DefaultValue(true)]
		public bool BtNextVisible {
			get { return PropBtNextVisible; }
			set { PropBtNextVisible = value; }
		}
		[Category("Wizard"), DefaultValue(true)]
		public bool BtNextEnable {
			get { return PropBtNextEnable; }
			set { PropBtNextEnable = value; }
		}
		[Category("Wizard"), DefaultValue(true)]
		public bool BtBackVisible {
			get { return PropBtBackVisible; }
			set { PropBtBackVisible = value; }
		}
		[Category("Wizard"), DefaultValue(true)]
		public bool BtBackEnable {
			get { return PropBtBackEnable; }
			set { PropBtBackEnable = value; }
		}
		[Category("Wizard"), DefaultValue(true)]
		public bool BtCancelVisible {
			get { return PropBtCancelVisible; }
			set { PropBtCancelVisible = value; }
		}
		[Category("Wizard"), DefaultValue(true)]
		public bool BtCancelEnable {
			get { return PropBtCancelEnable; }
			set { PropBtCancelEnable = value; }
		}

		// top panel
		
		private bool	PropTitleVisible;
		private string	PropHeadline;
		private string	PropSubtitle;
		[Category("Wizard"), DefaultValue(true)]
		public bool TitleVisible {
			get { return PropTitleVisible; }
			set { PropTitleVisible = value; }
		}
		[Category("Wizard"), DefaultValue("Headline")]
		public string Headline {
			get { return PropHeadline; }
			set { PropHeadline = value; }
		}
		[Category("Wizard"), DefaultValue("Subtitle")]
		public string Subtitle {
			get { return PropSubtitle; }
			set { PropSubtitle = value; }
		}

		#endregion
		
		 /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

      
		/// <summary>
		/// With this constructor the container field stays null.
		/// </summary>
		public WizardClient()
		{
			InitializeComponent();

			// init
			TitleVisible	= BtNextVisible = BtNextEnable =
				BtBackVisible = BtBackEnable = true;
			Headline	= "Headline";
			Subtitle	= "Subtitle";
		}
			
		
		/// <summary>
		/// Set only by the owner constructor; it gives derived pages access to the frame, for
		/// example to call its public UpdateButtons after changing the button or title settings.
		/// </summary>
		protected FrmWizardFrame container;
		/// <summary>
		/// The frame reads this just before leaving the page, in either direction, and passes it to
		/// the arriving page's SetFromLastWindow.
		/// </summary>
		public	object	ForNextWindow;
		
		public WizardClient(FrmWizardFrame owner)
		{
			InitializeComponent();
			
			container = owner;

			// init
			TitleVisible	= BtNextVisible = BtNextEnable =
				BtBackVisible = BtBackEnable = true;
			Headline	= "Headline";
			Subtitle	= "Subtitle";
		}

		#region inheritable members:

		//Anfrage des Clients, ob alle Einträge ausgefüllt sind (die er zu veranworten hat. Das macht natürlich nur Sinn, wenn er diese Anfrage überschreibt).
		public virtual bool RequestForNext()
		{
			// Returning false keeps the frame on this page when Next is pressed; Back does not
			// consult this method.
			return true;
		}
		
		/// <summary>
		/// Called after the index changes and before the page is shown and started; the default
		/// ignores the object, which is null if the previous page never set ForNextWindow.
		/// </summary>
		public virtual void SetFromLastWindow(object instance)
		{
			
		}
		
		
		/// <summary>
		/// Called last in each page switch, after the page is displayed and the buttons have been
		/// updated from its settings.
		/// </summary>
		public virtual void Start()
		{ 
			
		}
		
		#endregion
			
		#region from here on not significant

		/// <summary>
        /// Die nach der Verwendung verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing);
        }
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
			this.SuspendLayout();
            // 
            // WizardClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WizardClient";
            this.Size = new System.Drawing.Size(624, 333);
            this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
	}
}
