/*
 * Collects a user name and password and sends them to the hub through the ServerHubInterface
 * instance. It then closes, leaving the answer in MsgLoginUserResp. The Login button has no
 * DialogResult, so callers should read the response rather than the dialog result.
 */
using System;
using System.Windows.Forms;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// Logs a user in through the server hub. MsgLoginUserResp holds the hub's answer, accepted or
    /// refused, or null when the dialog was cancelled or the hub did not answer.
    /// </summary>
    public class LoginScreen : Form
    {
        private MsgLoginUserResp m_MsgLoginUserResp;

        private Label labelUserName;
        private Label labelPassword;
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private Button buttonLogin;
        private Button buttonCancel;

        public LoginScreen()
        {
            InitializeComponent();
        }

        public MsgLoginUserResp MsgLoginUserResp
        {
            get { return m_MsgLoginUserResp; }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            MsgLoginUserReq lRequest = new MsgLoginUserReq();
            lRequest.UserName = textBoxUserName.Text;
            lRequest.Password = textBoxPassword.Text;
            lRequest.ClientInformation = MsgClientSystemInformation.CreateWithData();
            // This blocks the UI thread for up to LoginTimeoutMSec (10 s). It returns null when
            // the hub is not connected or gave no answer, and the form closes in either case.
            m_MsgLoginUserResp = ServerHubInterface.Instance().LoginUser(lRequest);
            Close();
        }

        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.labelPassword = new Label();
            this.textBoxUserName = new TextBox();
            this.textBoxPassword = new TextBox();
            this.buttonLogin = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(12, 15);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(70, 20);
            this.labelUserName.Text = "User Name";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 45);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(70, 20);
            this.labelPassword.Text = "Password";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(88, 12);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(160, 20);
            this.textBoxUserName.TabIndex = 0;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(88, 42);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(160, 20);
            this.textBoxPassword.TabIndex = 1;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(92, 75);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(75, 23);
            this.buttonLogin.TabIndex = 2;
            this.buttonLogin.Text = "&Login";
            this.buttonLogin.Click += new EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(173, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            // 
            // LoginScreen
            // 
            this.AcceptButton = this.buttonLogin;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(260, 110);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
