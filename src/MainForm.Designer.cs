namespace CoreClient
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label userNameLabel;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.syncButton = new System.Windows.Forms.Button();
			this.loginButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.detectAgentRunningTimer = new System.Windows.Forms.Timer(this.components);
			this.loginBanner = new System.Windows.Forms.PictureBox();
			this.statusLabel = new System.Windows.Forms.Label();
			userNameLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label passwordLabel = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.loginBanner)).BeginInit();
			this.SuspendLayout();
			// 
			// userNameLabel
			// 
			resources.ApplyResources(userNameLabel, "userNameLabel");
			userNameLabel.Name = "userNameLabel";
			// 
			// passwordLabel
			// 
			resources.ApplyResources(passwordLabel, "passwordLabel");
			passwordLabel.Name = "passwordLabel";
			// 
			// syncButton
			// 
			resources.ApplyResources(this.syncButton, "syncButton");
			this.syncButton.Name = "syncButton";
			this.syncButton.UseVisualStyleBackColor = true;
			this.syncButton.Click += new System.EventHandler(this.syncButton_Click);
			// 
			// loginButton
			// 
			resources.ApplyResources(this.loginButton, "loginButton");
			this.loginButton.Name = "loginButton";
			this.loginButton.UseVisualStyleBackColor = true;
			this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.passwordTextBox);
			this.groupBox1.Controls.Add(this.userNameTextBox);
			this.groupBox1.Controls.Add(passwordLabel);
			this.groupBox1.Controls.Add(userNameLabel);
			this.groupBox1.Controls.Add(this.loginButton);
			this.groupBox1.Controls.Add(this.syncButton);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.UseSystemPasswordChar = true;
			// 
			// userNameTextBox
			// 
			resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
			this.userNameTextBox.Name = "userNameTextBox";
			this.userNameTextBox.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
			// 
			// detectAgentRunningTimer
			// 
			this.detectAgentRunningTimer.Interval = 500;
			this.detectAgentRunningTimer.Tick += new System.EventHandler(this.detectAgentRunningTimer_Tick);
			// 
			// loginBanner
			// 
			resources.ApplyResources(this.loginBanner, "loginBanner");
			this.loginBanner.Image = global::CoreClient.Properties.Resources.LoginBanner;
			this.loginBanner.Name = "loginBanner";
			this.loginBanner.TabStop = false;
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// MainForm
			// 
			this.AcceptButton = this.loginButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.loginBanner);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.loginBanner)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button syncButton;
		private System.Windows.Forms.Button loginButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Timer detectAgentRunningTimer;
		private System.Windows.Forms.PictureBox loginBanner;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.Label statusLabel;
	}
}
