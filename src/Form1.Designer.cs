namespace MeldeNix
{
    partial class Form1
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.Player = new System.Windows.Forms.Panel();
            this.Record = new System.Windows.Forms.Button();
            this.Timer = new System.Windows.Forms.Label();
            this.Delete = new System.Windows.Forms.PictureBox();
            this.StopWatch = new System.Windows.Forms.Timer(this.components);
            this.InfoBar = new System.Windows.Forms.Label();
            this.HoldButton = new System.Windows.Forms.Timer(this.components);
            this.TitleBar = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.CloseButton = new System.Windows.Forms.PictureBox();
            this.Title = new System.Windows.Forms.Label();
            this.VideoList = new System.Windows.Forms.ListView();
            this.Footer = new System.Windows.Forms.Panel();
            this.BackLabel = new System.Windows.Forms.Label();
            this.BackArrowLabel = new System.Windows.Forms.PictureBox();
            this.FooterText = new System.Windows.Forms.Label();
            this.Thumbnails = new System.Windows.Forms.ImageList(this.components);
            this.ClipLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Delete)).BeginInit();
            this.TitleBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).BeginInit();
            this.Footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackArrowLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // Player
            // 
            this.Player.AutoSize = true;
            this.Player.BackColor = System.Drawing.Color.Transparent;
            this.Player.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Player.Location = new System.Drawing.Point(14, 89);
            this.Player.Name = "Player";
            this.Player.Size = new System.Drawing.Size(1163, 629);
            this.Player.TabIndex = 2;
            // 
            // Record
            // 
            this.Record.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Record.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(134)))), ((int)(((byte)(252)))));
            this.Record.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Record.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Record.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Record.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Record.Location = new System.Drawing.Point(1287, 88);
            this.Record.Name = "Record";
            this.Record.Size = new System.Drawing.Size(101, 49);
            this.Record.TabIndex = 4;
            this.Record.Text = "START";
            this.Record.UseVisualStyleBackColor = false;
            this.Record.Click += new System.EventHandler(this.Record_Click);
            // 
            // Timer
            // 
            this.Timer.AutoSize = true;
            this.Timer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(134)))), ((int)(((byte)(252)))));
            this.Timer.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Timer.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Timer.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Timer.Location = new System.Drawing.Point(1193, 90);
            this.Timer.Name = "Timer";
            this.Timer.Padding = new System.Windows.Forms.Padding(2, 10, 2, 10);
            this.Timer.Size = new System.Drawing.Size(51, 45);
            this.Timer.TabIndex = 5;
            this.Timer.Text = "00:00";
            this.Timer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Timer.UseCompatibleTextRendering = true;
            // 
            // Delete
            // 
            this.Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Delete.Image = ((System.Drawing.Image)(resources.GetObject("Delete.Image")));
            this.Delete.Location = new System.Drawing.Point(1357, 735);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(28, 28);
            this.Delete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Delete.TabIndex = 6;
            this.Delete.TabStop = false;
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // StopWatch
            // 
            this.StopWatch.Interval = 500;
            this.StopWatch.Tick += new System.EventHandler(this.StopWatch_Tick);
            // 
            // InfoBar
            // 
            this.InfoBar.AutoSize = true;
            this.InfoBar.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InfoBar.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.InfoBar.Location = new System.Drawing.Point(17, 55);
            this.InfoBar.Name = "InfoBar";
            this.InfoBar.Size = new System.Drawing.Size(57, 21);
            this.InfoBar.TabIndex = 7;
            this.InfoBar.Text = "label1";
            // 
            // HoldButton
            // 
            this.HoldButton.Tick += new System.EventHandler(this.HoldButton_Tick);
            // 
            // TitleBar
            // 
            this.TitleBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(21)))), ((int)(((byte)(46)))));
            this.TitleBar.Controls.Add(this.pictureBox1);
            this.TitleBar.Controls.Add(this.CloseButton);
            this.TitleBar.Controls.Add(this.Title);
            this.TitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleBar.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.TitleBar.Location = new System.Drawing.Point(0, 0);
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(1386, 45);
            this.TitleBar.TabIndex = 8;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // CloseButton
            // 
            this.CloseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseButton.Image")));
            this.CloseButton.Location = new System.Drawing.Point(1321, 1);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(35, 43);
            this.CloseButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.CloseButton.TabIndex = 1;
            this.CloseButton.TabStop = false;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(47, 8);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(243, 26);
            this.Title.TabIndex = 0;
            this.Title.Text = "Echo Clinic V2 (Capture Mod)";
            // 
            // VideoList
            // 
            this.VideoList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.VideoList.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VideoList.HideSelection = false;
            this.VideoList.Location = new System.Drawing.Point(1192, 173);
            this.VideoList.Name = "VideoList";
            this.VideoList.Size = new System.Drawing.Size(160, 490);
            this.VideoList.TabIndex = 9;
            this.VideoList.UseCompatibleStateImageBehavior = false;
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this.BackLabel);
            this.Footer.Controls.Add(this.BackArrowLabel);
            this.Footer.Controls.Add(this.FooterText);
            this.Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Footer.Location = new System.Drawing.Point(0, 738);
            this.Footer.Name = "Footer";
            this.Footer.Size = new System.Drawing.Size(1386, 50);
            this.Footer.TabIndex = 10;
            // 
            // BackLabel
            // 
            this.BackLabel.AutoSize = true;
            this.BackLabel.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackLabel.Location = new System.Drawing.Point(1287, 17);
            this.BackLabel.Name = "BackLabel";
            this.BackLabel.Size = new System.Drawing.Size(64, 19);
            this.BackLabel.TabIndex = 2;
            this.BackLabel.Text = "Go Back";
            this.BackLabel.Click += new System.EventHandler(this.BackLabel_Click);
            // 
            // BackArrowLabel
            // 
            this.BackArrowLabel.Image = ((System.Drawing.Image)(resources.GetObject("BackArrowLabel.Image")));
            this.BackArrowLabel.Location = new System.Drawing.Point(1254, 11);
            this.BackArrowLabel.Name = "BackArrowLabel";
            this.BackArrowLabel.Size = new System.Drawing.Size(30, 30);
            this.BackArrowLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.BackArrowLabel.TabIndex = 1;
            this.BackArrowLabel.TabStop = false;
            this.BackArrowLabel.Click += new System.EventHandler(this.BackArrowLabel_Click);
            // 
            // FooterText
            // 
            this.FooterText.AutoSize = true;
            this.FooterText.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FooterText.Location = new System.Drawing.Point(18, 14);
            this.FooterText.Name = "FooterText";
            this.FooterText.Size = new System.Drawing.Size(356, 21);
            this.FooterText.TabIndex = 0;
            this.FooterText.Text = "Northwind Institute Of Medical Sciences";
            // 
            // Thumbnails
            // 
            this.Thumbnails.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.Thumbnails.ImageSize = new System.Drawing.Size(16, 16);
            this.Thumbnails.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ClipLabel
            // 
            this.ClipLabel.AutoSize = true;
            this.ClipLabel.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ClipLabel.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.ClipLabel.Location = new System.Drawing.Point(1250, 149);
            this.ClipLabel.Name = "ClipLabel";
            this.ClipLabel.Size = new System.Drawing.Size(41, 19);
            this.ClipLabel.TabIndex = 11;
            this.ClipLabel.Text = "Clips";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(41)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(1386, 788);
            this.Controls.Add(this.ClipLabel);
            this.Controls.Add(this.Footer);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.Record);
            this.Controls.Add(this.VideoList);
            this.Controls.Add(this.TitleBar);
            this.Controls.Add(this.Timer);
            this.Controls.Add(this.InfoBar);
            this.Controls.Add(this.Player);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1350, 689);
            this.Name = "Form1";
            this.Text = "Echo Clinic V2";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Delete)).EndInit();
            this.TitleBar.ResumeLayout(false);
            this.TitleBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackArrowLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel Player;
        private System.Windows.Forms.Button Record;
        private System.Windows.Forms.Label Timer;
        private System.Windows.Forms.PictureBox Delete;
        private System.Windows.Forms.Timer StopWatch;
        private System.Windows.Forms.Label InfoBar;
        private System.Windows.Forms.Timer HoldButton;
        private System.Windows.Forms.Panel TitleBar;
        private System.Windows.Forms.PictureBox CloseButton;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ListView VideoList;
        private System.Windows.Forms.Panel Footer;
        private System.Windows.Forms.Label FooterText;
        private System.Windows.Forms.ImageList Thumbnails;
        private System.Windows.Forms.Label ClipLabel;
        private System.Windows.Forms.Label BackLabel;
        private System.Windows.Forms.PictureBox BackArrowLabel;
    }
}
