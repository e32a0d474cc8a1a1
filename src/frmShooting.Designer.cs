namespace BraneVia
{
    partial class frmShooting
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
            this.btnVideoRecord = new System.Windows.Forms.Button();
            this.picModel = new System.Windows.Forms.PictureBox();
            this.picPrepare = new System.Windows.Forms.PictureBox();
            this.picTimer = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.imageQuality1 = new BraneVia.ImageQualityComboBox();
            this.actionButton3 = new BraneVia.ActionButton();
            this.actionButton2 = new BraneVia.ActionButton();
            this.actionButton1 = new BraneVia.ActionButton();
            this.downloadProgressBar1 = new BraneVia.DownloadProgressBar();
            this.evfPictureBox1 = new BraneVia.EvfPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrepare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.evfPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnVideoRecord
            // 
            this.btnVideoRecord.Location = new System.Drawing.Point(1135, 22);
            this.btnVideoRecord.Name = "btnVideoRecord";
            this.btnVideoRecord.Size = new System.Drawing.Size(97, 24);
            this.btnVideoRecord.TabIndex = 30;
            this.btnVideoRecord.Text = "video";
            this.btnVideoRecord.UseVisualStyleBackColor = true;
            this.btnVideoRecord.Visible = false;
            this.btnVideoRecord.Click += new System.EventHandler(this.btnVideoRecord_Click);
            // 
            // picModel
            // 
            this.picModel.BackColor = System.Drawing.Color.Transparent;
            this.picModel.Location = new System.Drawing.Point(105, 104);
            this.picModel.Name = "picModel";
            this.picModel.Size = new System.Drawing.Size(1423, 898);
            this.picModel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picModel.TabIndex = 32;
            this.picModel.TabStop = false;
            // 
            // picPrepare
            // 
            this.picPrepare.Image = global::BraneVia.Properties.Resources.prepare;
            this.picPrepare.Location = new System.Drawing.Point(97, 63);
            this.picPrepare.Name = "picPrepare";
            this.picPrepare.Size = new System.Drawing.Size(1439, 960);
            this.picPrepare.TabIndex = 31;
            this.picPrepare.TabStop = false;
            // 
            // picTimer
            // 
            this.picTimer.Image = global::BraneVia.Properties.Resources.time7;
            this.picTimer.Location = new System.Drawing.Point(1552, 927);
            this.picTimer.Name = "picTimer";
            this.picTimer.Size = new System.Drawing.Size(207, 141);
            this.picTimer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picTimer.TabIndex = 29;
            this.picTimer.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Gray;
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox5.Location = new System.Drawing.Point(1644, 713);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(207, 141);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 19;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Gray;
            this.pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox6.Location = new System.Drawing.Point(1644, 875);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(207, 141);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 18;
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Gray;
            this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox4.Location = new System.Drawing.Point(1644, 551);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(207, 141);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 16;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Gray;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.Location = new System.Drawing.Point(1644, 389);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(207, 141);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 15;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Gray;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new System.Drawing.Point(1644, 227);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(207, 141);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 14;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gray;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(1644, 65);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(207, 141);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::BraneVia.Properties.Resources.frmShooting;
            this.pictureBox7.Location = new System.Drawing.Point(0, 0);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox7.TabIndex = 23;
            this.pictureBox7.TabStop = false;
            // 
            // imageQuality1
            // 
            this.imageQuality1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageQuality1.FormattingEnabled = true;
            this.imageQuality1.Location = new System.Drawing.Point(1238, 23);
            this.imageQuality1.Name = "imageQuality1";
            this.imageQuality1.Size = new System.Drawing.Size(139, 20);
            this.imageQuality1.TabIndex = 28;
            this.imageQuality1.Visible = false;
            // 
            // actionButton3
            // 
            this.actionButton3.Command = ActionEvent.Command.NONE;
            this.actionButton3.Location = new System.Drawing.Point(1602, 19);
            this.actionButton3.Name = "actionButton3";
            this.actionButton3.Size = new System.Drawing.Size(97, 24);
            this.actionButton3.TabIndex = 27;
            this.actionButton3.Text = "Completely";
            this.actionButton3.UseVisualStyleBackColor = true;
            this.actionButton3.Visible = false;
            // 
            // actionButton2
            // 
            this.actionButton2.Command = ActionEvent.Command.NONE;
            this.actionButton2.Location = new System.Drawing.Point(1499, 19);
            this.actionButton2.Name = "actionButton2";
            this.actionButton2.Size = new System.Drawing.Size(97, 24);
            this.actionButton2.TabIndex = 26;
            this.actionButton2.Text = "Hdlfway";
            this.actionButton2.UseVisualStyleBackColor = true;
            this.actionButton2.Visible = false;
            // 
            // actionButton1
            // 
            this.actionButton1.Command = ActionEvent.Command.NONE;
            this.actionButton1.Location = new System.Drawing.Point(1395, 20);
            this.actionButton1.Name = "actionButton1";
            this.actionButton1.Size = new System.Drawing.Size(97, 24);
            this.actionButton1.TabIndex = 25;
            this.actionButton1.Text = "Take Picture";
            this.actionButton1.UseVisualStyleBackColor = true;
            this.actionButton1.Visible = false;
            // 
            // downloadProgressBar1
            // 
            this.downloadProgressBar1.Command = ActionEvent.Command.NONE;
            this.downloadProgressBar1.Location = new System.Drawing.Point(1716, 22);
            this.downloadProgressBar1.Name = "downloadProgressBar1";
            this.downloadProgressBar1.Size = new System.Drawing.Size(180, 23);
            this.downloadProgressBar1.TabIndex = 24;
            this.downloadProgressBar1.Visible = false;
            // 
            // evfPictureBox1
            // 
            this.evfPictureBox1.Location = new System.Drawing.Point(105, 71);
            this.evfPictureBox1.Name = "evfPictureBox1";
            this.evfPictureBox1.Size = new System.Drawing.Size(1423, 945);
            this.evfPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.evfPictureBox1.TabIndex = 12;
            this.evfPictureBox1.TabStop = false;
            // 
            // frmShooting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.picModel);
            this.Controls.Add(this.picPrepare);
            this.Controls.Add(this.btnVideoRecord);
            this.Controls.Add(this.picTimer);
            this.Controls.Add(this.imageQuality1);
            this.Controls.Add(this.actionButton3);
            this.Controls.Add(this.actionButton2);
            this.Controls.Add(this.actionButton1);
            this.Controls.Add(this.downloadProgressBar1);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.evfPictureBox1);
            this.Controls.Add(this.pictureBox7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShooting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Deactivate += new System.EventHandler(this.frmShooting_Deactivate);
            this.Load += new System.EventHandler(this.frmShooting_Load);
            this.Shown += new System.EventHandler(this.frmShooting_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrepare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.evfPictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private EvfPictureBox evfPictureBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox7;
        private DownloadProgressBar downloadProgressBar1;
        private ActionButton actionButton1;
        private ActionButton actionButton2;
        private ActionButton actionButton3;
        private ImageQualityComboBox imageQuality1;
        private System.Windows.Forms.PictureBox picTimer;
        private System.Windows.Forms.Button btnVideoRecord;
        private System.Windows.Forms.PictureBox picPrepare;
        private System.Windows.Forms.PictureBox picModel;
    }
}
