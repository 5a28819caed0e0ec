namespace RockPaperScissors.ClientGUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using RockPaperScissors.GCInterface;

	/// <summary>
	/// 
	/// User Control used to display player's info
	/// 
	/// </summary>
	public class PlayerUI : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBoxPicture;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set through IsItMe; when true the group box is tinted so this client's own panel stands
		/// out from the others.
		/// </summary>
		private bool m_bIsItMe = false;
		private System.Windows.Forms.GroupBox groupBoxPlayer;
		private System.Windows.Forms.Label labelBot;
		private System.Windows.Forms.Label labelScore;
		private RockPaperScissors.GCInterface.PlayerData m_PlayerData = new RockPaperScissors.GCInterface.PlayerData();

		private PlayerUISharedResource mPlayerUISharedResource;

		/// <summary>
		/// ToString overide, Simply returns Player's Name
		/// </summary>
		public override string ToString() { return m_PlayerData.Name; }

		/// <summary>
		/// Default ctor
		/// </summary>
		public PlayerUI() : this(new PlayerUISharedResource())
		{
			// Built like the other constructor, with images of its own, then shown on black.
			this.BackColor = Color.FromArgb(255,0,0,0);
		}

		/// <summary>
		/// Constructor taking the shared images resource
		/// </summary>
		public PlayerUI(PlayerUISharedResource aPlayerUISharedResource)
		{
			// The shared images must be stored before Player is set, because the Player setter
			// indexes into them.
			mPlayerUISharedResource = aPlayerUISharedResource;
			InitializeComponent();
			labelBot.Visible = false;
		}
		
		/// 
		/// Player Instance member, Get or Sets an instance of RockPaperScissors.GCInterface.PlayerData
		///		Caller should create just one instance of RockPaperScissors.GCInterface.PlayerData
		///		and pass that instance to all PlayerUI used. When Player's score or anything changes
		///		the caller is responsible for calling Invalidate/reDraw to refresh PlayerUI control
		/// 
		public RockPaperScissors.GCInterface.PlayerData Player { 
			get { return m_PlayerData; } 
			set { 
				// The setter copies name, score, bot tag and image once; later changes to the same
				// PlayerData object show only after Player is assigned again.
				m_PlayerData = value;	
				this.groupBoxPlayer.Text = m_PlayerData.Name;	
				this.labelScore.Text = "Score : " + m_PlayerData.Score;
				labelBot.Visible = m_PlayerData.Bot;
				// NOTHING clears the picture; any other move picks an image by using the move's
				// enum value as an index into the shared image arrays.
				if(m_PlayerData.PreviousKey != RPSData.MoveLst.NOTHING)
				{
					if(((int)m_PlayerData.PreviousKey) >= (int)RPSData.MoveLst.Rock && ((int)m_PlayerData.PreviousKey) <= (int)RPSData.MoveLst.Scissors)
						pictureBoxPicture.Image = mPlayerUISharedResource.ImageNotWinning[(int)m_PlayerData.PreviousKey];
					else
						pictureBoxPicture.Image = null;
					// This choice always replaces the image set just above, so an out-of-range
					// move still indexes the arrays and can throw.
					if(m_PlayerData.Won)
						pictureBoxPicture.Image = mPlayerUISharedResource.ImageWinner[(int)m_PlayerData.PreviousKey];
					else
						pictureBoxPicture.Image = mPlayerUISharedResource.ImageNotWinning[(int)m_PlayerData.PreviousKey];
				}
				else	
					pictureBoxPicture.Image = null;
			}	
		}	

		/// 
		/// IsItMe, Mark this Player as being this client.
		/// 
		public bool IsItMe { 
			get{return m_bIsItMe;}
			set{ 
				m_bIsItMe = value; 
				// The tint marks the panel as this client's own; clearing the flag goes back to
				// the normal system colour.
				if(m_bIsItMe) 
					this.groupBoxPlayer.BackColor = Color.FromArgb(255,224,192);
				else
					groupBoxPlayer.BackColor = SystemColors.Control;
			} 
		}	

		public void PlayerPlayed(bool aPlayed)
		{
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
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxPlayer = new System.Windows.Forms.GroupBox();
			this.labelScore = new System.Windows.Forms.Label();
			this.labelBot = new System.Windows.Forms.Label();
			this.pictureBoxPicture = new System.Windows.Forms.PictureBox();
			this.groupBoxPlayer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxPlayer
			// 
			this.groupBoxPlayer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.groupBoxPlayer.BackColor = System.Drawing.SystemColors.Control;
			this.groupBoxPlayer.Controls.Add(this.labelScore);
			this.groupBoxPlayer.Controls.Add(this.labelBot);
			this.groupBoxPlayer.Controls.Add(this.pictureBoxPicture);
			this.groupBoxPlayer.Location = new System.Drawing.Point(3, 6);
			this.groupBoxPlayer.Name = "groupBoxPlayer";
			this.groupBoxPlayer.Size = new System.Drawing.Size(115, 113);
			this.groupBoxPlayer.TabIndex = 6;
			this.groupBoxPlayer.TabStop = false;
			this.groupBoxPlayer.Text = "Name";
			// 
			// labelScore
			// 
			this.labelScore.AutoSize = true;
			this.labelScore.Location = new System.Drawing.Point(6, 16);
			this.labelScore.Name = "labelScore";
			this.labelScore.Size = new System.Drawing.Size(62, 13);
			this.labelScore.TabIndex = 9;
			this.labelScore.Text = "Score : 000";
			// 
			// labelBot
			// 
			this.labelBot.AutoSize = true;
			this.labelBot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelBot.ForeColor = System.Drawing.Color.Green;
			this.labelBot.Location = new System.Drawing.Point(76, 16);
			this.labelBot.Name = "labelBot";
			this.labelBot.Size = new System.Drawing.Size(32, 13);
			this.labelBot.TabIndex = 8;
			this.labelBot.Text = "BOT";
			// 
			// pictureBoxPicture
			// 
			this.pictureBoxPicture.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.pictureBoxPicture.Location = new System.Drawing.Point(9, 32);
			this.pictureBoxPicture.Name = "pictureBoxPicture";
			this.pictureBoxPicture.Size = new System.Drawing.Size(99, 74);
			this.pictureBoxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxPicture.TabIndex = 6;
			this.pictureBoxPicture.TabStop = false;
			// 
			// PlayerUI
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBoxPlayer);
			this.Enabled = false;
			this.MinimumSize = new System.Drawing.Size(122, 122);
			this.Name = "PlayerUI";
			this.Size = new System.Drawing.Size(122, 122);
			this.groupBoxPlayer.ResumeLayout(false);
			this.groupBoxPlayer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
