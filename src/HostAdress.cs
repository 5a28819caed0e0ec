/*
 * Lets the user pick a game server and raise a connect request with the address, player name and
 * password typed or picked here. Server lists arrive as messages from the embedded hub interface
 * control. Each response refills the server view, rebuilds a map from player name to server, and
 * hands the list to a background thread that pings every server and writes the round-trip times
 * back into the view. Favorite servers and buddy names are kept in two datasets that are loaded
 * from and saved to XML files in the current directory, and both views are rebuilt from those
 * tables after every change. The first hub event that finds both the root server and the hub
 * reachable sends the first list request; after that, refreshes go through the Refresh button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Net.NetworkInformation;

using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ClientGUI
{
	public class HostAdress : System.Windows.Forms.UserControl
	{
        public event System.EventHandler Connect;
        public event System.EventHandler Cancel;

		/// <summary>
		/// Holds a copy of the address box, taken when buttonConnect_Click runs with a non-empty
		/// address; HostName returns it.
		/// </summary>
		string              m_szHostName = "";
		string              m_szServerPassword = "";
        /// <summary>
        /// Favorites table: each row holds an IP address, a port and a name, and it is saved to
        /// ServerFavorites.xml.
        /// </summary>
        ServerData			m_dsServerDataFavorites = new ServerData();
        Buddies             m_dsBuddies = new Buddies();
        /// <summary>
        /// Server entry behind the item most recently double-clicked or removed; HandleDblClick
        /// reads it, so callers set it just before calling.
        /// </summary>
        ServerInfo          m_ServerInfo = new ServerInfo();
        /// <summary>
        /// Maps a player name to the ServerInfo of the last server in the latest list that reports
        /// that player; UpdateBuddies uses it to decide who is online.
        /// </summary>
        Hashtable           m_PlayerNameHash = new Hashtable();
        string              m_szPlayerName = "";
        /// <summary>
        /// Servers the ping thread walks through; the UI thread replaces the contents and the ping
        /// thread reads entries, both inside a lock on this list.
        /// </summary>
        List<ServerInfo>    mServerInfoList = new List<ServerInfo>();
        bool                mServerListRequested;

        /// <summary>
        /// Quit is index 0 in the worker's wait array, and the ping event is index 1; being
        /// auto-reset, each Set releases one pass.
        /// </summary>
        AutoResetEvent      mQuitEvent = new AutoResetEvent(false);
        AutoResetEvent      mPingEvent = new AutoResetEvent(false);

        ServerHubInterface  m_ServerHubURI;	
                                            
        RPSThread			mPingThread;

        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxPlayerName;
        private System.Windows.Forms.TextBox textBoxServerPassword;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.ListView listViewPlayerName;
        private ServerListControl listViewServerList;
        private ServerListControl listViewServerListFavorites;
        private System.Windows.Forms.ColumnHeader columnHeaderServerName;
        private System.Windows.Forms.ColumnHeader columnHeaderNbrPlayer;
        private System.Windows.Forms.ColumnHeader columnHeaderPsawword;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ColumnHeader columnHeaderPlayerName;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.TextBox textBoxHostAdress;
        private System.Windows.Forms.ColumnHeader columnHeaderAddress;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageServerList;
        private System.Windows.Forms.TabPage tabPageFavorites;
        private System.Windows.Forms.TabPage tabPageBuddies;
        private System.Windows.Forms.MenuItem menuItemAddToFavorites;
        private System.Windows.Forms.ContextMenu contextMenuAddFavorites;
        private System.Windows.Forms.ContextMenu contextMenuRemoveFavorites;
        private System.Windows.Forms.MenuItem menuItemRemoveFavorites;
        private System.Windows.Forms.ListView listViewBuddies;
        private System.Windows.Forms.ColumnHeader columnHeaderPlayerName2;
        private System.Windows.Forms.ColumnHeader columnHeaderServer;
        private System.Windows.Forms.ContextMenu contextMenuAddBudies;
        private System.Windows.Forms.MenuItem menuItemAddBuddies;
        private System.Windows.Forms.ContextMenu contextMenuRemoveBuddies;
        private System.Windows.Forms.MenuItem menuItemRemovebuddies;
        private System.Windows.Forms.Timer timerGUI;
        private System.Windows.Forms.GroupBox groupBoxServerStatus;
        private System.Windows.Forms.Label labelServerHubStatus;
        private System.Windows.Forms.Label labelRootStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxRoundPlayed;
        private System.Windows.Forms.GroupBox groupBoxUserName;
        private System.Windows.Forms.TextBox textBoxScore;
        private System.Windows.Forms.TextBox textBoxEMail;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private RockPaperScissors.GCInterface.UIServerHubInterface uiServerHubInterface;

		public HostAdress()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // The thread blocks in WaitAny until the first server list sets the ping event, so it
            // does nothing before then.
            mPingThread = new RPSThread("Client Ping Thread", new ThreadStart(PingWorkerThread));
            mPingThread.Start();

            // Each read is followed by a write so the file exists afterwards. Each file has its
            // own block: one that fails to load starts its list empty and leaves the other's.
            try
            {
                // Read favorites from file
                m_dsServerDataFavorites.ReadXml("ServerFavorites.xml");
                // then write it again if there is nothing to force the write up
                m_dsServerDataFavorites.WriteXml("ServerFavorites.xml");
            }
            catch (System.Exception)
            {
            }
            try
            {
                // Read Buddies from file
                m_dsBuddies.ReadXml("Buddies.xml");
                // And then Write it again from there if nothing is there to force the write up
                m_dsBuddies.WriteXml("Buddies.xml");
            }
            catch (System.Exception)
            {
            }

            // The player map is still empty here, so every buddy is shown offline, with only a
            // name, until a server list arrives.
            UpdateFavorites();
            UpdateBuddies();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (m_ServerHubURI != null)
                {
                    m_ServerHubURI.Dispose();
                    m_ServerHubURI = null;
                }

                // Signal quit before anything is closed so the ping thread's WaitAny returns 0 and
                // the loop ends; it is waited for, as a pass under way still uses the list view,
                // and the events are closed only at the end.
                mQuitEvent.Set();
                mPingThread.Join();

                // Write Favorites to file
                m_dsServerDataFavorites.WriteXml("ServerFavorites.xml");
                // Unlike the constructor's writes, these are not inside a try, so an I/O error
                // here leaves Dispose before components and events are released.
                m_dsBuddies.WriteXml("Buddies.xml");
                
                if (components != null)
                {
                    components.Dispose();
                }

                mQuitEvent.Close();
                mPingEvent.Close();
			}
			
            base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxServerPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxPlayerName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelContent = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.textBoxHostAdress = new System.Windows.Forms.TextBox();
            this.textBoxRoundPlayed = new System.Windows.Forms.TextBox();
            this.groupBoxUserName = new System.Windows.Forms.GroupBox();
            this.textBoxScore = new System.Windows.Forms.TextBox();
            this.textBoxEMail = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.uiServerHubInterface = new RockPaperScissors.GCInterface.UIServerHubInterface();
            this.groupBoxServerStatus = new System.Windows.Forms.GroupBox();
            this.labelServerHubStatus = new System.Windows.Forms.Label();
            this.labelRootStatus = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.listViewPlayerName = new System.Windows.Forms.ListView();
            this.columnHeaderPlayerName = new System.Windows.Forms.ColumnHeader();
            this.contextMenuAddBudies = new System.Windows.Forms.ContextMenu();
            this.menuItemAddBuddies = new System.Windows.Forms.MenuItem();
            this.contextMenuAddFavorites = new System.Windows.Forms.ContextMenu();
            this.menuItemAddToFavorites = new System.Windows.Forms.MenuItem();
            this.columnHeaderServerName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNbrPlayer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPsawword = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageServerList = new System.Windows.Forms.TabPage();
            this.listViewServerList = new ServerListControl();
            this.tabPageFavorites = new System.Windows.Forms.TabPage();
            this.listViewServerListFavorites = new ServerListControl();
            this.contextMenuRemoveFavorites = new System.Windows.Forms.ContextMenu();
            this.menuItemRemoveFavorites = new System.Windows.Forms.MenuItem();
            this.tabPageBuddies = new System.Windows.Forms.TabPage();
            this.listViewBuddies = new System.Windows.Forms.ListView();
            this.columnHeaderPlayerName2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderServer = new System.Windows.Forms.ColumnHeader();
            this.contextMenuRemoveBuddies = new System.Windows.Forms.ContextMenu();
            this.menuItemRemovebuddies = new System.Windows.Forms.MenuItem();
            this.timerGUI = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxUserName.SuspendLayout();
            this.groupBoxServerStatus.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageServerList.SuspendLayout();
            this.tabPageFavorites.SuspendLayout();
            this.tabPageBuddies.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnect
            // 
            this.buttonConnect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonConnect.Location = new System.Drawing.Point(7, 155);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 4;
            this.buttonConnect.Text = "&Connect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Enter Server Adress  (IPAdress : PortNumber)";
            // 
            // textBoxServerPassword
            // 
            this.textBoxServerPassword.Location = new System.Drawing.Point(108, 53);
            this.textBoxServerPassword.Name = "textBoxServerPassword";
            this.textBoxServerPassword.PasswordChar = '*';
            this.textBoxServerPassword.Size = new System.Drawing.Size(122, 20);
            this.textBoxServerPassword.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Server Password";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxPlayerName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxServerPassword);
            this.groupBox1.Location = new System.Drawing.Point(8, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 88);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server Login";
            // 
            // textBoxPlayerName
            // 
            this.textBoxPlayerName.Location = new System.Drawing.Point(108, 24);
            this.textBoxPlayerName.Name = "textBoxPlayerName";
            this.textBoxPlayerName.Size = new System.Drawing.Size(122, 20);
            this.textBoxPlayerName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 6;
            this.label3.Text = "Player Name";
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.groupBox2);
            this.panelContent.Controls.Add(this.textBoxRoundPlayed);
            this.panelContent.Controls.Add(this.groupBoxUserName);
            this.panelContent.Controls.Add(this.uiServerHubInterface);
            this.panelContent.Controls.Add(this.groupBoxServerStatus);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelContent.Location = new System.Drawing.Point(416, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(264, 454);
            this.panelContent.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonConnect);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.buttonRefresh);
            this.groupBox2.Controls.Add(this.textBoxHostAdress);
            this.groupBox2.Location = new System.Drawing.Point(9, 197);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(245, 188);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Server Connection";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Enabled = false;
            this.buttonRefresh.Location = new System.Drawing.Point(88, 155);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 5;
            this.buttonRefresh.Text = "&Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textBoxHostAdress
            // 
            this.textBoxHostAdress.Location = new System.Drawing.Point(7, 35);
            this.textBoxHostAdress.Name = "textBoxHostAdress";
            this.textBoxHostAdress.Size = new System.Drawing.Size(230, 20);
            this.textBoxHostAdress.TabIndex = 1;
            this.textBoxHostAdress.Text = "rps-server.example:6905";
            // 
            // textBoxRoundPlayed
            // 
            this.textBoxRoundPlayed.Location = new System.Drawing.Point(104, 161);
            this.textBoxRoundPlayed.Name = "textBoxRoundPlayed";
            this.textBoxRoundPlayed.ReadOnly = true;
            this.textBoxRoundPlayed.Size = new System.Drawing.Size(142, 20);
            this.textBoxRoundPlayed.TabIndex = 7;
            this.textBoxRoundPlayed.TabStop = false;
            // 
            // groupBoxUserName
            // 
            this.groupBoxUserName.Controls.Add(this.textBoxScore);
            this.groupBoxUserName.Controls.Add(this.textBoxEMail);
            this.groupBoxUserName.Controls.Add(this.textBoxUserName);
            this.groupBoxUserName.Controls.Add(this.label9);
            this.groupBoxUserName.Controls.Add(this.label8);
            this.groupBoxUserName.Controls.Add(this.label7);
            this.groupBoxUserName.Controls.Add(this.label6);
            this.groupBoxUserName.Location = new System.Drawing.Point(9, 69);
            this.groupBoxUserName.Name = "groupBoxUserName";
            this.groupBoxUserName.Size = new System.Drawing.Size(245, 122);
            this.groupBoxUserName.TabIndex = 12;
            this.groupBoxUserName.TabStop = false;
            this.groupBoxUserName.Text = "User Information";
            // 
            // textBoxScore
            // 
            this.textBoxScore.Location = new System.Drawing.Point(95, 66);
            this.textBoxScore.Name = "textBoxScore";
            this.textBoxScore.ReadOnly = true;
            this.textBoxScore.Size = new System.Drawing.Size(142, 20);
            this.textBoxScore.TabIndex = 6;
            this.textBoxScore.TabStop = false;
            // 
            // textBoxEMail
            // 
            this.textBoxEMail.Location = new System.Drawing.Point(95, 40);
            this.textBoxEMail.Name = "textBoxEMail";
            this.textBoxEMail.ReadOnly = true;
            this.textBoxEMail.Size = new System.Drawing.Size(142, 20);
            this.textBoxEMail.TabIndex = 5;
            this.textBoxEMail.TabStop = false;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(95, 13);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.ReadOnly = true;
            this.textBoxUserName.Size = new System.Drawing.Size(142, 20);
            this.textBoxUserName.TabIndex = 4;
            this.textBoxUserName.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 95);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Round Played :";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 69);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Score :";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "EMail :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "UserName : ";
            // 
            // uiServerHubInterface
            // 
            this.uiServerHubInterface.Location = new System.Drawing.Point(6, 427);
            this.uiServerHubInterface.Name = "uiServerHubInterface";
            this.uiServerHubInterface.Size = new System.Drawing.Size(255, 24);
            this.uiServerHubInterface.TabIndex = 11;
            this.uiServerHubInterface.ServerHubInterfaceEvent += new ServerHubInterfaceDelegate(this.uiServerHubInterface2_ServerHubInterfaceEvent);
            // 
            // groupBoxServerStatus
            // 
            this.groupBoxServerStatus.Controls.Add(this.labelServerHubStatus);
            this.groupBoxServerStatus.Controls.Add(this.labelRootStatus);
            this.groupBoxServerStatus.Controls.Add(this.label5);
            this.groupBoxServerStatus.Controls.Add(this.label4);
            this.groupBoxServerStatus.Location = new System.Drawing.Point(9, 3);
            this.groupBoxServerStatus.Name = "groupBoxServerStatus";
            this.groupBoxServerStatus.Size = new System.Drawing.Size(245, 60);
            this.groupBoxServerStatus.TabIndex = 9;
            this.groupBoxServerStatus.TabStop = false;
            this.groupBoxServerStatus.Text = "RPS Servers Status";
            // 
            // labelServerHubStatus
            // 
            this.labelServerHubStatus.AutoSize = true;
            this.labelServerHubStatus.Location = new System.Drawing.Point(81, 39);
            this.labelServerHubStatus.Name = "labelServerHubStatus";
            this.labelServerHubStatus.Size = new System.Drawing.Size(73, 13);
            this.labelServerHubStatus.TabIndex = 3;
            this.labelServerHubStatus.Text = "Connecting ...";
            // 
            // labelRootStatus
            // 
            this.labelRootStatus.AutoSize = true;
            this.labelRootStatus.Location = new System.Drawing.Point(81, 16);
            this.labelRootStatus.Name = "labelRootStatus";
            this.labelRootStatus.Size = new System.Drawing.Size(73, 13);
            this.labelRootStatus.TabIndex = 2;
            this.labelRootStatus.Text = "Connecting ...";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Server Hub :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Root Server :";
            // 
            // listViewPlayerName
            // 
            this.listViewPlayerName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPlayerName});
            this.listViewPlayerName.ContextMenu = this.contextMenuAddBudies;
            this.listViewPlayerName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listViewPlayerName.FullRowSelect = true;
            this.listViewPlayerName.Location = new System.Drawing.Point(0, 357);
            this.listViewPlayerName.MultiSelect = false;
            this.listViewPlayerName.Name = "listViewPlayerName";
            this.listViewPlayerName.Size = new System.Drawing.Size(416, 97);
            this.listViewPlayerName.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewPlayerName.TabIndex = 9;
            this.listViewPlayerName.UseCompatibleStateImageBehavior = false;
            this.listViewPlayerName.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderPlayerName
            // 
            this.columnHeaderPlayerName.Text = "Player Name";
            this.columnHeaderPlayerName.Width = 102;
            // 
            // contextMenuAddBudies
            // 
            this.contextMenuAddBudies.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAddBuddies});
            // 
            // menuItemAddBuddies
            // 
            this.menuItemAddBuddies.Index = 0;
            this.menuItemAddBuddies.Text = "Add Buddies";
            this.menuItemAddBuddies.Click += new System.EventHandler(this.menuItemAddBuddies_Click);
            // 
            // contextMenuAddFavorites
            // 
            this.contextMenuAddFavorites.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAddToFavorites});
            // 
            // menuItemAddToFavorites
            // 
            this.menuItemAddToFavorites.Index = 0;
            this.menuItemAddToFavorites.Text = "Add To Favorites";
            this.menuItemAddToFavorites.Click += new System.EventHandler(this.menuItemAddToFavorites_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 354);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(416, 3);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageServerList);
            this.tabControl.Controls.Add(this.tabPageFavorites);
            this.tabControl.Controls.Add(this.tabPageBuddies);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(416, 354);
            this.tabControl.TabIndex = 12;
            // 
            // tabPageServerList
            // 
            this.tabPageServerList.Controls.Add(this.listViewServerList);
            this.tabPageServerList.Location = new System.Drawing.Point(4, 22);
            this.tabPageServerList.Name = "tabPageServerList";
            this.tabPageServerList.Size = new System.Drawing.Size(408, 328);
            this.tabPageServerList.TabIndex = 0;
            this.tabPageServerList.Text = "Server List";
            // 
            // listViewServerList
            // 
            this.listViewServerList.AllowColumnReorder = true;
            this.listViewServerList.ContextMenu = this.contextMenuAddFavorites;
            this.listViewServerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewServerList.FullRowSelect = true;
            this.listViewServerList.Location = new System.Drawing.Point(0, 0);
            this.listViewServerList.MultiSelect = false;
            this.listViewServerList.Name = "listViewServerList";
            this.listViewServerList.Size = new System.Drawing.Size(408, 328);
            this.listViewServerList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewServerList.TabIndex = 0;
            this.listViewServerList.UseCompatibleStateImageBehavior = false;
            this.listViewServerList.View = System.Windows.Forms.View.Details;
            this.listViewServerList.DoubleClick += new System.EventHandler(this.listViewServerList_DoubleClick);
            this.listViewServerList.SelectedIndexChanged += new System.EventHandler(this.listViewServerList_SelectedIndexChanged);
            // 
            // tabPageFavorites
            // 
            this.tabPageFavorites.Controls.Add(this.listViewServerListFavorites);
            this.tabPageFavorites.Location = new System.Drawing.Point(4, 22);
            this.tabPageFavorites.Name = "tabPageFavorites";
            this.tabPageFavorites.Size = new System.Drawing.Size(408, 328);
            this.tabPageFavorites.TabIndex = 1;
            this.tabPageFavorites.Text = "Favorites";
            // 
            // listViewServerListFavorites
            // 
            this.listViewServerListFavorites.AllowColumnReorder = true;
            this.listViewServerListFavorites.ContextMenu = this.contextMenuRemoveFavorites;
            this.listViewServerListFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewServerListFavorites.FullRowSelect = true;
            this.listViewServerListFavorites.Location = new System.Drawing.Point(0, 0);
            this.listViewServerListFavorites.MultiSelect = false;
            this.listViewServerListFavorites.Name = "listViewServerListFavorites";
            this.listViewServerListFavorites.Size = new System.Drawing.Size(408, 328);
            this.listViewServerListFavorites.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewServerListFavorites.TabIndex = 0;
            this.listViewServerListFavorites.UseCompatibleStateImageBehavior = false;
            this.listViewServerListFavorites.View = System.Windows.Forms.View.Details;
            this.listViewServerListFavorites.DoubleClick += new System.EventHandler(this.listViewServerListFavorites_DoubleClick);
            // 
            // contextMenuRemoveFavorites
            // 
            this.contextMenuRemoveFavorites.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRemoveFavorites});
            // 
            // menuItemRemoveFavorites
            // 
            this.menuItemRemoveFavorites.Index = 0;
            this.menuItemRemoveFavorites.Text = "Remove";
            this.menuItemRemoveFavorites.Click += new System.EventHandler(this.menuItemRemoveFavorites_Click);
            // 
            // tabPageBuddies
            // 
            this.tabPageBuddies.Controls.Add(this.listViewBuddies);
            this.tabPageBuddies.Location = new System.Drawing.Point(4, 22);
            this.tabPageBuddies.Name = "tabPageBuddies";
            this.tabPageBuddies.Size = new System.Drawing.Size(408, 328);
            this.tabPageBuddies.TabIndex = 2;
            this.tabPageBuddies.Text = "Buddies";
            // 
            // listViewBuddies
            // 
            this.listViewBuddies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPlayerName2,
            this.columnHeaderServer});
            this.listViewBuddies.ContextMenu = this.contextMenuRemoveBuddies;
            this.listViewBuddies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewBuddies.FullRowSelect = true;
            this.listViewBuddies.Location = new System.Drawing.Point(0, 0);
            this.listViewBuddies.MultiSelect = false;
            this.listViewBuddies.Name = "listViewBuddies";
            this.listViewBuddies.Size = new System.Drawing.Size(408, 328);
            this.listViewBuddies.TabIndex = 0;
            this.listViewBuddies.UseCompatibleStateImageBehavior = false;
            this.listViewBuddies.View = System.Windows.Forms.View.Details;
            this.listViewBuddies.DoubleClick += new System.EventHandler(this.listViewBuddies_DoubleClick);
            // 
            // columnHeaderPlayerName2
            // 
            this.columnHeaderPlayerName2.Text = "Player Name";
            this.columnHeaderPlayerName2.Width = 100;
            // 
            // columnHeaderServer
            // 
            this.columnHeaderServer.Text = "Server";
            this.columnHeaderServer.Width = 200;
            // 
            // contextMenuRemoveBuddies
            // 
            this.contextMenuRemoveBuddies.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRemovebuddies});
            // 
            // menuItemRemovebuddies
            // 
            this.menuItemRemovebuddies.Index = 0;
            this.menuItemRemovebuddies.Text = "Remove Buddies";
            this.menuItemRemovebuddies.Click += new System.EventHandler(this.menuItemRemovebuddies_Click);
            // 
            // HostAdress
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listViewPlayerName);
            this.Controls.Add(this.panelContent);
            this.Name = "HostAdress";
            this.Size = new System.Drawing.Size(680, 454);
            this.DoubleClick += new System.EventHandler(this.listViewServerListFavorites_DoubleClick);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxUserName.ResumeLayout(false);
            this.groupBoxUserName.PerformLayout();
            this.groupBoxServerStatus.ResumeLayout(false);
            this.groupBoxServerStatus.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageServerList.ResumeLayout(false);
            this.tabPageFavorites.ResumeLayout(false);
            this.tabPageBuddies.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region Methods

        /// <summary>
        /// Worker loop: each ping event triggers one pass over mServerInfoList, and the quit event
        /// ends the loop.
        /// </summary>
        private void PingWorkerThread()
        {
            WaitHandle[] waitHandles = new WaitHandle[] { mQuitEvent, mPingEvent };

            // WaitAny returns the lowest index among signaled handles, so a pending quit is seen
            // before a pending ping.
            while (WaitHandle.WaitAny(waitHandles) != 0)
            {
                try
                {
                    // Count is read outside the lock, so the list may shrink before an entry is
                    // fetched; the recheck inside the lock makes such an index a skipped entry
                    // instead of an out-of-range access.
                    for (int i = 0; i < mServerInfoList.Count; ++i)
                    {
                        ServerInfo serverInfo = null;

                        lock (mServerInfoList)
                        {
                            if (i < mServerInfoList.Count)
                            {
                                // Only the fetch is locked; the slow ping runs outside it, so the
                                // UI thread can replace the list during a pass while the fetched
                                // object stays usable.
                                serverInfo = mServerInfoList[i];
                            }
                        }

                        if (serverInfo != null)
                        {
                            using (Ping pingSender = new Ping())
                            {
                                // Each server gets at most 500 ms, so a pass over 10 unreachable
                                // servers takes about 5 s. One that doesn't answer shows no ping.
                                PingReply reply = pingSender.Send(serverInfo.m_szIPAdress, 500);
                                if (reply.Status == IPStatus.Success)
                                {
                                    // This is the same ServerInfo object that tags a row in the
                                    // server view, so the time is stored on that row's entry
                                    // before UpdatePing redraws it.
                                    serverInfo.mPingMSec = reply.RoundtripTime;

                                    listViewServerList.UpdatePing(serverInfo);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception ends only the current pass; the loop goes back to waiting for
                    // the next ping or quit.
                    Logger.InstanceData().LogException(e);
                }
            }
        }

		/// <summary>
		/// An empty address does nothing. Otherwise all three boxes are copied into fields before
		/// Connect is raised, so handlers can read them through HostName, PlayerName and
		/// ServerPassword.
		/// </summary>
		void buttonConnect_Click(object sender, System.EventArgs e)
		{
			if( textBoxHostAdress.Text.Length > 0 )
			{
				m_szHostName = textBoxHostAdress.Text;
                m_szPlayerName = textBoxPlayerName.Text;
                m_szServerPassword = textBoxServerPassword.Text;
                
                Connect(sender, e);
			}
		}

        /// <summary>
        /// Live contents of the address box, unlike HostName, which holds the value captured at the
        /// last connect.
        /// </summary>
        public string HostAddress
        {
            get
            {
                return textBoxHostAdress.Text;
            }

            set
            {
                textBoxHostAdress.Text = value;
            }
        }

        /// <summary>
        /// Connects from code with this control as sender; the same empty-address rule applies.
        /// </summary>
        public void OnConnect()
        {
            buttonConnect_Click(this, new EventArgs());
        }

        public string HostName
        {
            get
            {
                return m_szHostName;
            }
        }

        public string ServerPassword
        {
            get
            {
                return m_szServerPassword;
            }
        }

        public string PlayerName
        {
            get
            {
                return m_szPlayerName;
            }
        }


        /// <summary>
        /// Requests a new server list and redraws favorites and buddies; the buddies use the player
        /// map from the previous response until the new one arrives.
        /// </summary>
        void RefreshServer()
        {
            RefreshThreading();

            UpdateFavorites();
            UpdateBuddies();
        }

        void RefreshThreading()
        {
            // Reconnects first when the hub link is down; the list request is sent in either case.
            if (!uiServerHubInterface.ServerHubInterface.IsConnected)
            {
                uiServerHubInterface.ServerHubInterface.ReConnect();
            }

            // The view is not filled here; it is rebuilt when a ServerListResponse message reaches
            // the hub event handler.
            uiServerHubInterface.ServerHubInterface.GetServerList();
        }

        /// <summary>
        /// When the selection is cleared, the address box and the player list keep their last
        /// contents.
        /// </summary>
        void listViewServerList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewServerList.SelectedItems;
            if (items.Count > 0)
            {
                ServerInfo serverInfo = (ServerInfo)items[0].Tag;
                textBoxHostAdress.Text = serverInfo.m_szIPAdress + ":" + serverInfo.m_Port;

                // The players listed here are the ones the Add Buddies menu can pick from.
                listViewPlayerName.Items.Clear();

                foreach (string PlayerName in serverInfo.m_PlayerList)
                {
                    listViewPlayerName.Items.Add(PlayerName);
                }
            }
        }

        private void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            RefreshServer();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Cancel(sender, e);
        }

        /// <summary>
        /// Also wired to the control's own DoubleClick, where it likewise reads the favorites
        /// selection.
        /// </summary>
        private void listViewServerListFavorites_DoubleClick(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewServerListFavorites.SelectedItems;

            if (items.Count > 0)
            {
                m_ServerInfo = (ServerInfo)items[0].Tag;
                HandleDblClick(sender, e);
            }
        }

        private void listViewServerList_DoubleClick(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewServerList.SelectedItems;
            if (items.Count > 0)
            {
                m_ServerInfo = (ServerInfo)items[0].Tag;
                HandleDblClick(sender, e);
            }
        }

        /// <summary>
        /// The address goes into the box first because buttonConnect_Click reads the box, not
        /// m_ServerInfo; the sender passed on becomes the sender of the Connect event.
        /// </summary>
        private void HandleDblClick(object sender, System.EventArgs e)
        {
            if (m_ServerInfo != null)
            {
                textBoxHostAdress.Text = m_ServerInfo.m_szIPAdress + ":" + m_ServerInfo.m_Port;
                buttonConnect_Click(sender, e);
            }
        }

        /// <summary>
        /// Rebuilds the favorites view from scratch, with one item per table row.
        /// </summary>
        private void UpdateFavorites()
        {
            listViewServerListFavorites.Items.Clear();
            for (int i = 0; i < m_dsServerDataFavorites.ServerDataTable.Count; ++i)
            {
                ServerInfo serverInfo = new ServerInfo();
                serverInfo.m_szIPAdress = m_dsServerDataFavorites.ServerDataTable[i].IPAdress;
                serverInfo.m_Port = m_dsServerDataFavorites.ServerDataTable[i].PortNumber;
                serverInfo.m_szName = m_dsServerDataFavorites.ServerDataTable[i].Name;

                // The cast on the next line relies on GenerateListViewItem tagging the item with a
                // ServerInfo; the row stored on that entry's Tag is what the Remove menu deletes.
                ListViewItem item = listViewServerListFavorites.GenerateListViewItem(serverInfo);
                ((ServerInfo)item.Tag).Tag = m_dsServerDataFavorites.ServerDataTable[i];
                listViewServerListFavorites.Items.Add(item);
            }
        }

        /// <summary>
        /// Rebuilds the buddies view; a buddy counts as online when its name is a key in the player
        /// map from the latest server list.
        /// </summary>
        private void UpdateBuddies()
        {
            listViewBuddies.Items.Clear();
            for (int i = 0; i < m_dsBuddies.BuddiesTable.Count; ++i)
            {
                ListViewItem item = null;
                string szPlayerName = m_dsBuddies.BuddiesTable[i].Name;
                ServerInfo serverInfo = (ServerInfo)m_PlayerNameHash[szPlayerName];

                if (serverInfo != null)
                {
                    string[] Buddy = new string[] { szPlayerName, serverInfo.m_szIPAdress + ":" + serverInfo.m_Port };
                    // Online buddies carry a ServerInfo of their own, with the server's address,
                    // whose Tag is the row: buddies on one server each keep theirs. Offline
                    // buddies carry the row directly. The remove handler accepts both forms.
                    ServerInfo buddyServerInfo = new ServerInfo();
                    buddyServerInfo.m_szIPAdress = serverInfo.m_szIPAdress;
                    buddyServerInfo.m_Port = serverInfo.m_Port;
                    buddyServerInfo.Tag = m_dsBuddies.BuddiesTable[i];
                    item = new ListViewItem(Buddy);
                    item.Tag = buddyServerInfo;
                }
                else
                {
                    // Offline buddy: one column and no server; double-click ignores it because its
                    // Tag isn't a ServerInfo.
                    item = new ListViewItem(szPlayerName);
                    item.Tag = m_dsBuddies.BuddiesTable[i];                    
                }

                listViewBuddies.Items.Add(item);
            }
        }
        #endregion
      
        /// <summary>
        /// Adds the selected server's address, port and name as a new favorites row; this handler
        /// does not look for an existing row, and the file itself is written only at construction
        /// and disposal.
        /// </summary>
        private void menuItemAddToFavorites_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewServerList.SelectedItems;

            if (items.Count > 0)
            {
                ServerInfo serverInfo = (ServerInfo)items[0].Tag;
                if (serverInfo != null)
                {
                    m_dsServerDataFavorites.ServerDataTable.AddServerDataTableRow(serverInfo.m_szIPAdress, serverInfo.m_Port, serverInfo.m_szName);
                    UpdateFavorites();
                }
            }
        }

        /// <summary>
        /// Removes the table row carried on the selected favorite's ServerInfo.Tag, then rebuilds
        /// the view from the table.
        /// </summary>
        private void menuItemRemoveFavorites_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewServerListFavorites.SelectedItems;

            if (items.Count > 0)
            {
                m_ServerInfo = (ServerInfo)items[0].Tag;
                m_dsServerDataFavorites.ServerDataTable.RemoveServerDataTableRow((ServerData.ServerDataTableRow) m_ServerInfo.Tag);
                UpdateFavorites();
            }
        }

        /// <summary>
        /// Only online buddies connect; their ServerInfo holds the address and port of the buddy's
        /// server.
        /// </summary>
        private void listViewBuddies_DoubleClick(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewBuddies.SelectedItems;
            if (items.Count > 0 && items[0].Tag is ServerInfo)
            {
                m_ServerInfo = (ServerInfo)items[0].Tag;
                HandleDblClick(sender, e);
            }
        }

        /// <summary>
        /// Adds the selected name from the player list as a buddy row; the redraw then shows it
        /// online or offline according to the current player map.
        /// </summary>
        private void menuItemAddBuddies_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewPlayerName.SelectedItems;
            if (items.Count > 0)
            {
                ListViewItem CurrentItem = items[0];
                string szPlayerName = CurrentItem.Text;

                m_dsBuddies.BuddiesTable.AddBuddiesTableRow(szPlayerName);
                UpdateBuddies();
            }
        }

        /// <summary>
        /// Accepts both Tag forms set by UpdateBuddies; the view is rebuilt even when no row was
        /// found.
        /// </summary>
        private void menuItemRemovebuddies_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listViewBuddies.SelectedItems;
            if (items.Count > 0)
            {
                Buddies.BuddiesTableRow bRow = null;

                if (items[0].Tag is ServerInfo)
                {
                    m_ServerInfo = (ServerInfo)items[0].Tag;
                    bRow = (Buddies.BuddiesTableRow) m_ServerInfo.Tag;
                }
                else if (items[0].Tag is Buddies.BuddiesTableRow )
                {
                    bRow = (Buddies.BuddiesTableRow ) items[0].Tag ;
                }

                if (bRow != null)
                {
                    m_dsBuddies.BuddiesTable.RemoveBuddiesTableRow(bRow);
                }

                UpdateBuddies();
            }
        }

        /// <summary>
        /// Runs on every hub interface event: status events set the two labels, message events
        /// update the login details or the server list, and every event then goes through the
        /// one-time list-request check at the end.
        /// </summary>
        private void uiServerHubInterface2_ServerHubInterfaceEvent(object sender, ServerHubInterfaceEventArgs aMessage)
        {
            if (aMessage.Event == ServerHubInterfaceEventArgs.EventType.RootServerEvent)
            {
                if (aMessage.RootServerConnected )
                {
                    labelRootStatus.Text = "Ok";
                }
                else
                {
                    labelRootStatus.Text = "Not Good";
                }
            }
            else if (aMessage.Event == ServerHubInterfaceEventArgs.EventType.ServerHubEvent)
            {
                if (aMessage.ServerHubStatusConnected )
                {
                    labelServerHubStatus.Text = "Ok";
                }
                else
                {
                    labelServerHubStatus.Text = "Not Good";
                }
            }
            else if (aMessage.Event == ServerHubInterfaceEventArgs.EventType.MessageEvent)
            {
                // The PayLoad id decides which message class the cast on the next line targets.
                if (aMessage.Message.PayLoad == BinnaryMessageID.LoginUserResponse)
                {
                    MsgLoginUserResp loginResp = (MsgLoginUserResp)aMessage.Message;
                    if (loginResp.LoginAccepted)
                    {
                        textBoxUserName.Text = loginResp.UserName;
                        textBoxEMail.Text = loginResp.EMail;
                        textBoxRoundPlayed.Text = loginResp.RoundPlayed.ToString();
                        textBoxScore.Text = loginResp.Score.ToString();
                    }
                    else
                    {
                        // A rejected login clears all four user boxes, so no details from an
                        // earlier login stay on screen.
                        textBoxUserName.Text = "";
                        textBoxEMail.Text = "";
                        textBoxRoundPlayed.Text = "";
                        textBoxScore.Text = "";
                    }
                }
                else if (aMessage.Message.PayLoad == BinnaryMessageID.ServerListResponse)
                {
                    MsgServerListResp ResponseUpdate = (MsgServerListResp)aMessage.Message;
                    ServerInfo[] ServerInfoList = ResponseUpdate.ServerInfoList;
                    // The view and the player map are both cleared first, so a null list leaves
                    // them empty; in that case the ping list keeps its old entries and no ping
                    // pass starts.
                    listViewServerList.Items.Clear();
                    m_PlayerNameHash.Clear();
                    if (ServerInfoList != null)
                    {
                        foreach (ServerInfo serverInfo in ServerInfoList)
                        {
                            ListViewItem item = listViewServerList.GenerateListViewItem(serverInfo);
                            // Tagged here so that selection, double-click and Add To Favorites can
                            // read the ServerInfo back from the item.
                            item.Tag = serverInfo;
                            listViewServerList.Items.Add(item);
                            foreach (string PlayerName in serverInfo.m_PlayerList)
                            {
                                // A name reported twice, for example on two servers, maps to
                                // the later server, which replaces the earlier one.
                                m_PlayerNameHash[PlayerName] = serverInfo;
                            }
                        }

                        // The ping list is replaced only after the view is filled, under the lock
                        // the worker takes. Then one Set wakes the worker for a fresh pass.
                        lock (mServerInfoList)
                        {
                            mServerInfoList.Clear();
                            mServerInfoList.AddRange(ServerInfoList);
                        }
                        mPingEvent.Set();
                    }
                    // The buddies show their servers from the new map.
                    UpdateBuddies();
                }
            }

            // A one-time flag: the first event seen with both root and hub reachable requests the
            // list and enables the Refresh button, and later events skip this. (The button's own
            // Enabled can't serve: it reads false while a modal dialog disables the form.)
            if (ServerRootConfig.Instance().ServerRootReachable && ServerHubInterface.Instance().ServerHubReachable && !mServerListRequested)
            {
                ServerHubInterface.Instance().GetServerList();
                mServerListRequested = true;
                buttonRefresh.Enabled = true;
            }
        }
	}
}
