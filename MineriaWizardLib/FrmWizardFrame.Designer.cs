namespace Mineria.WizardLib
{
    partial class FrmWizardFrame
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWizardFrame));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btBack = new System.Windows.Forms.Button();
            this.btNext = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lbSubtitle = new System.Windows.Forms.Label();
            this.lbHeadline = new System.Windows.Forms.Label();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.AccessibleDescription = null;
            this.pnlBottom.AccessibleName = null;
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.BackgroundImage = null;
            this.pnlBottom.Controls.Add(this.btBack);
            this.pnlBottom.Controls.Add(this.btNext);
            this.pnlBottom.Controls.Add(this.btCancel);
            this.pnlBottom.Font = null;
            this.pnlBottom.Name = "pnlBottom";
            // 
            // btBack
            // 
            this.btBack.AccessibleDescription = null;
            this.btBack.AccessibleName = null;
            resources.ApplyResources(this.btBack, "btBack");
            this.btBack.BackgroundImage = null;
            this.btBack.Font = null;
            this.btBack.Name = "btBack";
            this.btBack.UseVisualStyleBackColor = true;
            this.btBack.Click += new System.EventHandler(this.btBack_Click);
            // 
            // btNext
            // 
            this.btNext.AccessibleDescription = null;
            this.btNext.AccessibleName = null;
            resources.ApplyResources(this.btNext, "btNext");
            this.btNext.BackgroundImage = null;
            this.btNext.Font = null;
            this.btNext.Name = "btNext";
            this.btNext.UseVisualStyleBackColor = true;
            this.btNext.Click += new System.EventHandler(this.btNext_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleDescription = null;
            this.btCancel.AccessibleName = null;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.BackgroundImage = null;
            this.btCancel.Font = null;
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.AccessibleDescription = null;
            this.pnlTop.AccessibleName = null;
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTop.BackgroundImage = null;
            this.pnlTop.Controls.Add(this.lbSubtitle);
            this.pnlTop.Controls.Add(this.lbHeadline);
            this.pnlTop.Font = null;
            this.pnlTop.Name = "pnlTop";
            // 
            // lbSubtitle
            // 
            this.lbSubtitle.AccessibleDescription = null;
            this.lbSubtitle.AccessibleName = null;
            resources.ApplyResources(this.lbSubtitle, "lbSubtitle");
            this.lbSubtitle.Font = null;
            this.lbSubtitle.Name = "lbSubtitle";
            // 
            // lbHeadline
            // 
            this.lbHeadline.AccessibleDescription = null;
            this.lbHeadline.AccessibleName = null;
            resources.ApplyResources(this.lbHeadline, "lbHeadline");
            this.lbHeadline.Name = "lbHeadline";
            // 
            // pnlClient
            // 
            this.pnlClient.AccessibleDescription = null;
            this.pnlClient.AccessibleName = null;
            resources.ApplyResources(this.pnlClient, "pnlClient");
            this.pnlClient.BackgroundImage = null;
            this.pnlClient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlClient.Font = null;
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlClient_ControlAdded);
            // 
            // FrmWizardFrame
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Font = null;
            this.Icon = null;
            this.Name = "FrmWizardFrame";
            this.Load += new System.EventHandler(this.FrmWizardFrame_Load);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btBack;
        private System.Windows.Forms.Button btNext;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbSubtitle;
        private System.Windows.Forms.Label lbHeadline;
        private System.Windows.Forms.Panel pnlClient;
    }
}
