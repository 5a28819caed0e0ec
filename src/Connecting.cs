/*
 * A fixed dialog in which the Cancel button or Escape closes the form with DialogResult.Cancel.
 */
using System.Windows.Forms;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// Shown while the game server is reached; closing it cancels the connection.
    /// </summary>
    public class Connecting : Form
    {
        private Label labelConnecting;
        private Button buttonCancel;

        public Connecting()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelConnecting = new Label();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelConnecting
            // 
            this.labelConnecting.Location = new System.Drawing.Point(12, 15);
            this.labelConnecting.Name = "labelConnecting";
            this.labelConnecting.Size = new System.Drawing.Size(236, 20);
            this.labelConnecting.Text = "Connecting to the server ...";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(92, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "&Cancel";
            // 
            // Connecting
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(260, 80);
            this.Controls.Add(this.labelConnecting);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Connecting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Connecting";
            this.ResumeLayout(false);
        }
    }
}
