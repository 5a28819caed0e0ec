/*
 * Shows a chat panel: AddMessage writes incoming lines to the read-only history box, and text
 * typed in the input box is sent by Enter or the Send button through the SendMessage event. Lines
 * sent with Enter are also kept in a list that the Up and Down keys page through, using
 * m_nPosition.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RockPaperScissors.ClientGUI
{
	public class ChatUI : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.TextBox textBoxToServer;
		private System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.TextBox textBoxFromServer;
		/// <summary>
		/// Index into m_MessageStack of the line recalled by the arrow keys; each Enter sets it to
		/// Count, one past the newest line.
		/// </summary>
		int m_nPosition;
		ArrayList m_MessageStack = new ArrayList();

		//generic message container class
		public class MessageEventArgs : EventArgs 
		{
			private String m_szMessage;
			public String Message
			{
				get { return m_szMessage; }
				set	{ m_szMessage = value; }
			}
		}

		//event delegate
		public delegate void MessageEventHandler(object sender, MessageEventArgs e);

		public event MessageEventHandler SendMessage;

		/// <summary>
		/// Writes the message on its own line after a 24-hour stamp, for example "14:05:09 -
		/// hello".
		/// </summary>
		public void AddMessage(string a_szMessage)
		{
			string sztime = System.DateTime.Now.ToString("HH:mm:ss"); 
			textBoxFromServer.AppendText(sztime + " - " + a_szMessage + Environment.NewLine);
		}

		private System.ComponentModel.Container components = null;

		public ChatUI()
		{
			InitializeComponent();
			// Mono gives a multiline box back its designed height when its window is made, over
			// the history box's anchoring; made now, the windows keep the sizes set later.
			CreateControl();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBoxToServer = new System.Windows.Forms.TextBox();
			this.buttonSend = new System.Windows.Forms.Button();
			this.textBoxFromServer = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxToServer
			// 
			this.textBoxToServer.AcceptsReturn = true;
			this.textBoxToServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxToServer.Location = new System.Drawing.Point(3, 282);
			this.textBoxToServer.Name = "textBoxToServer";
			this.textBoxToServer.Size = new System.Drawing.Size(349, 20);
			this.textBoxToServer.TabIndex = 0;
			this.textBoxToServer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxToServer_KeyUp);
			this.textBoxToServer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxToServer_KeyPress);
			this.textBoxToServer.TextChanged += new System.EventHandler(this.textBoxToServer_TextChanged);
			// 
			// buttonSend
			// 
			this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSend.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSend.Location = new System.Drawing.Point(355, 274);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(75, 35);
			this.buttonSend.TabIndex = 1;
			this.buttonSend.Text = "Send";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// textBoxFromServer
			// 
			this.textBoxFromServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFromServer.Location = new System.Drawing.Point(3, 3);
			this.textBoxFromServer.Multiline = true;
			this.textBoxFromServer.Name = "textBoxFromServer";
			this.textBoxFromServer.ReadOnly = true;
			this.textBoxFromServer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxFromServer.Size = new System.Drawing.Size(427, 265);
			this.textBoxFromServer.TabIndex = 0;
			// 
			// ChatUI
			// 
			this.Controls.Add(this.textBoxFromServer);
			this.Controls.Add(this.textBoxToServer);
			this.Controls.Add(this.buttonSend);
			this.MinimumSize = new System.Drawing.Size(180, 90);
			this.Name = "ChatUI";
			this.Size = new System.Drawing.Size(433, 312);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxToServer_KeyUp);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		/// <summary>
		/// The button path skips the recall list and sends even an empty box; the box is cleared
		/// before SendMessage fires, so handlers get the text only from args.
		/// </summary>
		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			// trim to 512 characters
			if (textBoxToServer.Text.Length > 512) 
			{
				textBoxToServer.Text = textBoxToServer.Text.Substring(0, 512);
			}

			MessageEventArgs args = new MessageEventArgs();
			args.Message = textBoxToServer.Text;
			textBoxToServer.Text = "";

			if (SendMessage != null)
				SendMessage(sender, args);
		}

		private void textBoxToServer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13 && textBoxToServer.Text.Length > 0)
			{
				// A line is dropped only when the count is above 50, so the list can hold 51: at
				// 51, one is dropped and one is added.
				if(m_MessageStack.Count > 50) 
				{
					m_MessageStack.RemoveAt(0);
				}

				// This must happen before buttonSend_Click clears the box.
				m_MessageStack.Add(textBoxToServer.Text);
				m_nPosition = m_MessageStack.Count;

				buttonSend_Click(sender, e);
			}
		}

		private void textBoxToServer_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Up) 
			{
				if(m_nPosition > 0) 
				{
					m_nPosition--;
				}

				// With an empty list the position stays 0 and nothing is shown.
				if(m_nPosition < m_MessageStack.Count && m_nPosition >= 0)
				{
					textBoxToServer.Text = (string) m_MessageStack[m_nPosition];
				} 
				return;
			}

			if(e.KeyCode == Keys.Down)
			{
				// Down stops at the newest line and never goes back to an empty box.
				if(m_nPosition < m_MessageStack.Count-1) 
				{
					m_nPosition++;
				}

				if(m_nPosition < m_MessageStack.Count && m_nPosition >= 0) 
				{
					textBoxToServer.Text = (string)m_MessageStack[m_nPosition];
				} 


			}
		}

		private void textBoxToServer_TextChanged(object sender, System.EventArgs e)
		{

		}
	}
}
