/*
 * Hosts the client's main window. It swaps one of three full-size views into the form (the server
 * browser, the running game, or the debug logger) and builds a fresh game control on each connect.
 * It also tracks the login response that the login dialog returns. The Disposed handler of each
 * game control it builds sends the window back to the browser. A timer and the server-hub status
 * events keep the login session going, and closing the form sends a logout.
 */
namespace RockPaperScissors.ClientGUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using RockPaperScissors.GCInterface;
	using System.Threading;

	/// <summary>
	/// This main win32 user control used by this application
	///  
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region system settings

		/// <summary>
		/// Win32 call used once in Init to change a desktop-wide setting.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
		private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

		private const uint SPI_GETDRAGFULLWINDOWS = 38;
		/// <summary>
		/// Action code for switching full-window dragging on or off; the value goes in uiParam,
		/// where 1 turns it on.
		/// </summary>
		private const uint SPI_SETDRAGFULLWINDOWS = 37;
		/// <summary>
		/// Asks Windows to broadcast the setting change to other top-level windows.
		/// </summary>
		private const uint SPIF_SENDWININICHANGE = 2;

		#endregion




		/// <summary>
		/// Server browser view. hostAdress_Connect reads HostName, ServerPassword and PlayerName
		/// from it.
		/// </summary>
		private HostAdress hostAdress;
		/// <summary>
		/// Current game view, or null when no game is running. Every teardown path calls Stop, then
		/// Dispose, then sets this field to null.
		/// </summary>
		private GameUserControl mGameUserControl;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemGame;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemdisconnect;

		private RockPaperScissors.GCInterface.LoggerGUI loggerGUI1;
		private System.Windows.Forms.MenuItem menuItemPlay;

		private System.Windows.Forms.MenuItem menuItemConnection;
		private System.Windows.Forms.MenuItem menuItemDebug;
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Lets the status-event handler open the login dialog by itself at most once.
		/// </summary>
		private bool mFirstLogin = true;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemAboutBox;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;

		/// <summary>
		/// Filled lazily by the login/logout menu handler; the other methods call
		/// ServerHubInterface.Instance() directly.
		/// </summary>
		private RockPaperScissors.GCInterface.ServerHubInterface mServerHubInterface;

		/// <summary>
		/// Read in MainForm_Load, where a "connect" value starts a connection at load.
		/// </summary>
		private string[] mArgs;
		private System.Windows.Forms.MenuItem menuItemLoginLogout;
		private RockPaperScissors.GCInterface.UIServerHubInterface uiServerHubInterface1;
		private System.Windows.Forms.Timer timerLogin;
		private System.Windows.Forms.MenuItem menuItem5;
		/// <summary>
		/// Null until the login dialog has returned a response. It decides whether close sends a
		/// logout, whether the timer refreshes the session, and which user name and session id
		/// Start gets.
		/// </summary>
		private RockPaperScissors.GCInterface.MsgLoginUserResp mMsgLoginUserResp = null;

		/// <summary>
		/// Ctor
		/// </summary>
		public MainForm():this(new string[]{})
		{
		}
		/// <summary>
		/// Ctor
		/// </summary>
		public MainForm(string[] args)
		{
			// Both constructors end here; the parameterless one passes an empty array, so no
			// connect argument applies.
			Init(args);
		}
		/// 
		/// Init Function ...
		/// 
		private void Init(string[] args)
		{
			// A failed call is ignored, so the form still opens.
			try {	SystemParametersInfo(SPI_SETDRAGFULLWINDOWS, 1, IntPtr.Zero, SPIF_SENDWININICHANGE);	} catch {}

			// Setting the Current Thread Name, Simplifies debugging
			try {  	System.Threading.Thread.CurrentThread. Name = "Client Main Form";	} catch {}

			// Save the Command Line Args
			mArgs = args;

			// Initialize the UI
			InitializeComponent();
			// InitializeComponent always creates a game control, so this branch runs on every
			// construction. That designer instance is stopped and discarded, and no game exists
			// until a connect builds one with the Disposed handler attached.
			if(mGameUserControl != null)
			{
				// Remove the game window and dispose it from memory without connection
				mGameUserControl.Stop();
				mGameUserControl.Dispose();
				mGameUserControl = null;
				menuItemPlay.Enabled = false;
			}
			// Create the LoggerData Instance
			Logger.InstanceData();
			// hide logger UI
			this.loggerGUI1.Visible = false;
			// hide the server browser
			this.hostAdress.Visible = false;
			// Do Like the Connect Button was pressed
			menuItemConnection_Click(this,new EventArgs());
			// set the timer duration (every x minutes)
			timerLogin.Interval = (int)TimeSpan.FromMinutes(25).TotalMilliseconds;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemGame = new System.Windows.Forms.MenuItem();
			this.menuItemLoginLogout = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItemPlay = new System.Windows.Forms.MenuItem();
			this.menuItemConnection = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemdisconnect = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemDebug = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemAboutBox = new System.Windows.Forms.MenuItem();
			this.timerLogin = new System.Windows.Forms.Timer(this.components);
			this.uiServerHubInterface1 = new RockPaperScissors.GCInterface.UIServerHubInterface();
			this.loggerGUI1 = new RockPaperScissors.GCInterface.LoggerGUI();
			this.mGameUserControl = new RockPaperScissors.ClientGUI.GameUserControl();
			this.hostAdress = new RockPaperScissors.ClientGUI.HostAdress();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemGame,
																					  this.menuItem1});
			// 
			// menuItemGame
			// 
			this.menuItemGame.Index = 0;
			this.menuItemGame.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemLoginLogout,
																						 this.menuItem5,
																						 this.menuItemPlay,
																						 this.menuItemConnection,
																						 this.menuItem3,
																						 this.menuItemdisconnect,
																						 this.menuItem2,
																						 this.menuItemDebug,
																						 this.menuItem4,
																						 this.menuItemExit});
			this.menuItemGame.Text = "S&tart";
			// 
			// menuItemLoginLogout
			// 
			this.menuItemLoginLogout.Enabled = false;
			this.menuItemLoginLogout.Index = 0;
			this.menuItemLoginLogout.Text = "&Login";
			this.menuItemLoginLogout.Click += new System.EventHandler(this.menuItemLoginLogout_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// menuItemPlay
			// 
			this.menuItemPlay.Index = 2;
			this.menuItemPlay.Shortcut = System.Windows.Forms.Shortcut.AltF1;
			this.menuItemPlay.Text = "&Play Game";
			this.menuItemPlay.Click += new System.EventHandler(this.menuItemPlay_Click);
			// 
			// menuItemConnection
			// 
			this.menuItemConnection.Index = 3;
			this.menuItemConnection.Shortcut = System.Windows.Forms.Shortcut.AltF2;
			this.menuItemConnection.Text = "Server &Browser";
			this.menuItemConnection.Click += new System.EventHandler(this.menuItemConnection_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			// 
			// menuItemdisconnect
			// 
			this.menuItemdisconnect.Index = 5;
			this.menuItemdisconnect.Shortcut = System.Windows.Forms.Shortcut.AltF3;
			this.menuItemdisconnect.Text = "&Disconnect";
			this.menuItemdisconnect.Click += new System.EventHandler(this.menuItemdisconnect_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// menuItemDebug
			// 
			this.menuItemDebug.Index = 7;
			this.menuItemDebug.Text = "Debu&g";
			this.menuItemDebug.Click += new System.EventHandler(this.menuItemDebug_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 8;
			this.menuItem4.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 9;
			this.menuItemExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemAboutBox});
			this.menuItem1.Text = "&Help";
			// 
			// menuItemAboutBox
			// 
			this.menuItemAboutBox.Index = 0;
			this.menuItemAboutBox.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItemAboutBox.Text = "&About";
			this.menuItemAboutBox.Click += new System.EventHandler(this.menuItemAboutBox_Click);
			// 
			// timerLogin
			// 
			this.timerLogin.Enabled = true;
			this.timerLogin.Interval = 20000;
			this.timerLogin.Tick += new System.EventHandler(this.timerLogin_Tick);
			// 
			// uiServerHubInterface1
			// 
			this.uiServerHubInterface1.Location = new System.Drawing.Point(12, 23);
			this.uiServerHubInterface1.Name = "uiServerHubInterface1";
			this.uiServerHubInterface1.Size = new System.Drawing.Size(150, 150);
			this.uiServerHubInterface1.TabIndex = 1;
			this.uiServerHubInterface1.Visible = false;
			this.uiServerHubInterface1.ServerHubInterfaceEvent += new RockPaperScissors.GCInterface.ServerHubInterfaceDelegate(this.uiServerHubInterface1_ServerHubInterfaceEvent);
			// 
			// loggerGUI1
			// 
			this.loggerGUI1.Location = new System.Drawing.Point(106, 61);
			this.loggerGUI1.MinimumSize = new System.Drawing.Size(483, 90);
			this.loggerGUI1.Name = "loggerGUI1";
			this.loggerGUI1.Size = new System.Drawing.Size(624, 400);
			this.loggerGUI1.TabIndex = 0;
			// 
			// mGameUserControl
			// 
			this.mGameUserControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mGameUserControl.BackgroundImage")));
			this.mGameUserControl.Location = new System.Drawing.Point(471, 12);
			this.mGameUserControl.Name = "mGameUserControl";
			this.mGameUserControl.Size = new System.Drawing.Size(624, 400);
			this.mGameUserControl.TabIndex = 0;
			// 
			// hostAdress
			// 
			this.hostAdress.HostAddress = "rps-server.example:6905";
			this.hostAdress.Location = new System.Drawing.Point(41, 150);
			this.hostAdress.Name = "hostAdress";
			this.hostAdress.Size = new System.Drawing.Size(624, 400);
			this.hostAdress.TabIndex = 0;
			this.hostAdress.Load += new System.EventHandler(this.hostAdress_Load);
			this.hostAdress.Connect += new System.EventHandler(this.hostAdress_Connect);
			this.hostAdress.Cancel += new System.EventHandler(this.hostAdress_Cancel);
			// 
			// MainForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 426);
			this.Controls.Add(this.uiServerHubInterface1);
			this.Controls.Add(this.loggerGUI1);
			this.Controls.Add(this.mGameUserControl);
			this.Controls.Add(this.hostAdress);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(640, 460);
			this.Name = "MainForm";
			this.Text = "Ultimate Rock Paper Scissors";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion Designer Generated Code

		/// <summary>
		/// Tears down any running game, builds a new control, switches the view to it, and starts
		/// it with the browser's values. If the response is null, empty strings go in place of the
		/// user name and session id.
		/// </summary>
		private void hostAdress_Connect(object sender, System.EventArgs e)
		{
			// Stop the previous game
			if(mGameUserControl != null)
			{	
				mGameUserControl.Stop();
				// Rechecked because the field can already be null after Stop, as
				// mGameUserControl_Disposed clears it.
				if(mGameUserControl != null)
				{
					mGameUserControl.Dispose();
					mGameUserControl = null;
				}
				menuItemPlay.Enabled = false;
			}
			// reset everything
			try
			{
				// Enabled before menuItemPlay_Click runs, because that handler would otherwise
				// find the game control and show it.
				menuItemPlay.Enabled = true;
				mGameUserControl				= new GameUserControl();
				mGameUserControl.Disposed += new EventHandler(mGameUserControl_Disposed);
				mGameUserControl.Location		= new System.Drawing.Point(0, 0);
				mGameUserControl.Name			= "mGameUserControl";
				mGameUserControl.Dock			= DockStyle.None;
				mGameUserControl.TabIndex		= 0;
				// Start
				menuItemPlay_Click(this, new EventArgs());
				if(mMsgLoginUserResp != null)
					mGameUserControl.Start(hostAdress.HostName, hostAdress.ServerPassword, hostAdress.PlayerName, mMsgLoginUserResp.UserName, mMsgLoginUserResp.SessionID);
				else
					mGameUserControl.Start(hostAdress.HostName, hostAdress.ServerPassword, hostAdress.PlayerName, "", "");
			}
			catch(Exception ex)
			{
				// Any failure while building or starting shows its message, then undoes the
				// half-built game and disables Play.
				MessageBox.Show(this, ex.Message);
				if(mGameUserControl != null)
				{	
					mGameUserControl.Stop();
					mGameUserControl.Dispose();
					mGameUserControl = null;
					menuItemPlay.Enabled = false;
				}
			}
		}

		/// <summary>
		/// The field is cleared first, so the disconnect call that follows finds no game and only
		/// disables Play. The view goes back to the browser.
		/// </summary>
		private void mGameUserControl_Disposed(object sender, EventArgs e)
		{
			mGameUserControl = null;
			menuItemConnection_Click(this, new EventArgs());
			menuItemdisconnect_Click(this, new EventArgs());
		}

		/// <summary>
		/// Errors during teardown are ignored so they cannot stop the form from closing.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(mGameUserControl != null)
			{
				try
				{
					mGameUserControl.Stop();
					mGameUserControl.Dispose();
					mGameUserControl = null;
					menuItemPlay.Enabled = false;
				}
				catch{}
			}
		}

		private void menuItemExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void hostAdress_Cancel(object sender, System.EventArgs e)
		{
			// close this window
			this.Close();
		}

		private void menuItemdisconnect_Click(object sender, EventArgs e)
		{
			if(mGameUserControl != null)
			{
				try
				{
					// Stop ends with Dispose, which triggers mGameUserControl_Disposed: that
					// switches the view back to the server browser and clears the field.
					mGameUserControl.Stop();
					if(mGameUserControl != null)
					{
						mGameUserControl.Dispose();
						mGameUserControl = null;
					}
				}
				catch(Exception ex)
				{
					Logger.InstanceData().LogException(ex);
				}
			}
			// Runs whether or not a game existed, so Play stays off until the next connect.
			menuItemPlay.Enabled = false;
		}

		private void menuItemAboutBox_Click(object sender, System.EventArgs e)
		{
			AboutBox lAboutBox = new AboutBox();
			lAboutBox.ShowDialog(this);
		}

		/// <summary>
		/// Any stored response triggers a logout here, even one whose LoginAccepted is false; the
		/// login/logout menu checks LoginAccepted first.
		/// </summary>
		private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if(mMsgLoginUserResp != null)
			{
				MsgLogoutUserReq lMsgLogOut = new MsgLogoutUserReq();
				lMsgLogOut.ClientInformation	= MsgClientSystemInformation.CreateWithData();
				lMsgLogOut.Password				= mMsgLoginUserResp.Password;
				lMsgLogOut.UserName				= mMsgLoginUserResp.UserName;
				ServerHubInterface.Instance().LogoutUser(lMsgLogOut);
			}
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			ArgsHelper lArgsHelper = new ArgsHelper(mArgs);
			
			if(lArgsHelper.GetValue("connect") != null)
			{
				// For example, args yielding "connect" = "host:port" put that address in the
				// browser, then call its OnConnect.
				hostAdress.HostAddress = lArgsHelper.GetValue("connect");
				hostAdress.OnConnect();
			}
		}

		private void hostAdress_Load(object sender, System.EventArgs e)
		{
		
		}

		private void hostAdress_RPSServersStatusChange(object sender, bool aAlive)
		{
			if(mGameUserControl != null)
				mGameUserControl.RPSServersStatusChange(sender, aAlive);
		}

		/// <summary>
		/// Exactly one of the three views is in Controls at a time. This handler,
		/// menuItemConnection_Click and menuItemDebug_Click each remove the other two views before
		/// docking their own.
		/// </summary>
		private void menuItemPlay_Click(object sender, System.EventArgs e)
		{
			if(mGameUserControl != null)
			{
				this.Controls.Remove(this.loggerGUI1);
				this.Controls.Remove(this.hostAdress);
				this.Controls.Add(this.mGameUserControl);
				mGameUserControl.Dock = DockStyle.Fill;
				mGameUserControl.Visible = true;
			}
			else
				menuItemPlay.Enabled = false;
		}

		private void menuItemConnection_Click(object sender, System.EventArgs e)
		{
			this.Controls.Remove(this.loggerGUI1);
			this.Controls.Remove(this.mGameUserControl);
			this.Controls.Add(this.hostAdress);
			this.hostAdress.Dock = DockStyle.Fill;
			this.hostAdress.Visible = true;
		}

		private void menuItemDebug_Click(object sender, System.EventArgs e)
		{
			this.Controls.Remove(this.hostAdress);
			this.Controls.Remove(this.mGameUserControl);
			this.Controls.Add(this.loggerGUI1);
			loggerGUI1.Dock = DockStyle.Fill;
			loggerGUI1.Visible = true;
		}

		private void menuItemLoginLogout_Click(object sender, System.EventArgs e)
		{
			if(mServerHubInterface == null)
				mServerHubInterface = ServerHubInterface.Instance();
			
			// Only an accepted login is logged out before the dialog opens again. Whatever the
			// dialog then holds replaces the old response.
			if(mMsgLoginUserResp!= null && mMsgLoginUserResp.LoginAccepted )
			{
				MsgLogoutUserReq lMsgLogOut = new MsgLogoutUserReq();
				lMsgLogOut.ClientInformation	= MsgClientSystemInformation.CreateWithData();
				lMsgLogOut.UserName				= mMsgLoginUserResp.UserName;
				lMsgLogOut.Password				= mMsgLoginUserResp.Password;
				ServerHubInterface.Instance().LogoutUser(lMsgLogOut);
			}
			LoginScreen lLoginScreen = new LoginScreen();
			lLoginScreen.ShowDialog(this);
			mMsgLoginUserResp = lLoginScreen.MsgLoginUserResp;
		}

		private void uiServerHubInterface1_ServerHubInterfaceEvent(object sender, ServerHubInterfaceEventArgs aMessage)
		{
			// Other event types are ignored. Login is enabled only while both the server hub and
			// the server root report reachable.
			if( aMessage.Event == ServerHubInterfaceEventArgs.EventType.AliveChange || aMessage.Event == ServerHubInterfaceEventArgs.EventType.SessionChange )
			{
				if( (ServerHubInterface.Instance().ServerHubReachable) && (ServerRootConfig.Instance().ServerRootReachable))
				{
					menuItemLoginLogout.Enabled = true; 
					if(mFirstLogin)
					{
						// Cleared before the dialog opens: its modal loop delivers the next status
						// event, which must not open a second dialog.
						mFirstLogin = false;
						// The automatic login dialog is skipped while a game is running.
						if(mGameUserControl == null)
						{
							LoginScreen lLoginScreen = new LoginScreen();
							lLoginScreen.ShowDialog(this);
							mMsgLoginUserResp = lLoginScreen.MsgLoginUserResp;
						}
					}
					mFirstLogin = false;
					// Tells a running game that the servers are reachable again.
					if(mGameUserControl != null)
						mGameUserControl.RPSServersStatusChange(this, true);
				}
			}
		}

		/// <summary>
		/// While a response is held, each tick resends the user name, password and session id so
		/// the server keeps the login.
		/// </summary>
		private void timerLogin_Tick(object sender, System.EventArgs e)
		{
			if(mMsgLoginUserResp != null)
			{
				MsgUpdateLoginUserInfo lMsgUpdateLoginUserInfo = new MsgUpdateLoginUserInfo();
				lMsgUpdateLoginUserInfo.ClientInformation = MsgClientSystemInformation.CreateWithData();
				lMsgUpdateLoginUserInfo.SessionID = mMsgLoginUserResp.SessionID;
				lMsgUpdateLoginUserInfo.UserName = mMsgLoginUserResp.UserName;
				lMsgUpdateLoginUserInfo.Password = mMsgLoginUserResp.Password;
				ServerHubInterface.Instance().UpdateClientLoginInfo(lMsgUpdateLoginUserInfo);
			}
		}
	}
}
