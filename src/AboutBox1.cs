/*
 * Fills a fixed-size dialog at load time with the product name and version from the assembly's
 * metadata, and uses them in the title too. The OK button has DialogResult.OK and is also the
 * accept button, so clicking it or pressing Enter ends a box shown as a dialog.
 */
using System;
using System.Windows.Forms;

namespace List_of_Stuff
{
    /// <summary>
    /// Shows the program's name and version, read from the assembly; OK closes it.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class AboutBox1 : System.Windows.Forms.Form
    {
        public AboutBox1()
        {
            // Subscribing before InitializeComponent works because Load fires only when the form
            // is first shown, after the labels exist.
            this.Load += this.AboutBox1_Load;

            //This call is required by the designer.
            InitializeComponent();
        }

        // Required by the Windows Form Designer
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.LabelProductName = new System.Windows.Forms.Label();
            this.LabelVersion = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //LabelProductName
            //
            this.LabelProductName.AutoSize = true;
            this.LabelProductName.Location = new System.Drawing.Point(12, 12);
            this.LabelProductName.Name = "LabelProductName";
            this.LabelProductName.TabIndex = 0;
            //
            //LabelVersion
            //
            this.LabelVersion.AutoSize = true;
            this.LabelVersion.Location = new System.Drawing.Point(12, 35);
            this.LabelVersion.Name = "LabelVersion";
            this.LabelVersion.TabIndex = 1;
            //
            //OKButton
            //
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(137, 64);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "&OK";
            this.OKButton.UseVisualStyleBackColor = true;
            //
            //AboutBox1
            //
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 99);
            this.Controls.Add(this.LabelProductName);
            this.Controls.Add(this.LabelVersion);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual System.Windows.Forms.Label LabelProductName { get; set; }

        internal virtual System.Windows.Forms.Label LabelVersion { get; set; }

        internal virtual System.Windows.Forms.Button OKButton { get; set; }

        private void AboutBox1_Load(object sender, EventArgs e)
        {
            var info = new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(typeof(AboutBox1).Assembly);
            // The labels are AutoSize, so they widen to fit whatever name and version are set
            // here.
            this.Text = String.Format("About {0}", info.ProductName);
            LabelProductName.Text = info.ProductName;
            LabelVersion.Text = String.Format("Version {0}", info.Version);
        }
    }
}
