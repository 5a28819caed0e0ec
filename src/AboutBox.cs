/*
 * A fixed dialog whose labels are filled from the assembly's product attribute and version.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class AboutBox : Form
    {
        private Label labelProduct;
        private Label labelVersion;
        private Button buttonOk;

        public AboutBox()
        {
            InitializeComponent();
            Assembly lAssembly = typeof(AboutBox).Assembly;
            // This expects the assembly to carry an AssemblyProductAttribute.
            labelProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(lAssembly, typeof(AssemblyProductAttribute))).Product;
            labelVersion.Text = "Version " + lAssembly.GetName().Version;
        }

        private void InitializeComponent()
        {
            this.labelProduct = new Label();
            this.labelVersion = new Label();
            this.buttonOk = new Button();
            this.SuspendLayout();
            // 
            // labelProduct
            // 
            this.labelProduct.Location = new System.Drawing.Point(12, 15);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(236, 20);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(12, 40);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(236, 20);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(92, 70);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(260, 105);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
