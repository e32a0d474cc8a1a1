namespace BraneVia
{
    partial class frmFrame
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrame));
            this.lblLeaveTimer = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.picBackground1 = new System.Windows.Forms.PictureBox();
            this.picBackground4 = new System.Windows.Forms.PictureBox();
            this.picBackground3 = new System.Windows.Forms.PictureBox();
            this.picBackground2 = new System.Windows.Forms.PictureBox();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLeaveTimer
            // 
            this.lblLeaveTimer.BackColor = System.Drawing.Color.Transparent;
            this.lblLeaveTimer.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLeaveTimer.ForeColor = System.Drawing.Color.IndianRed;
            this.lblLeaveTimer.Location = new System.Drawing.Point(1760, 70);
            this.lblLeaveTimer.Name = "lblLeaveTimer";
            this.lblLeaveTimer.Size = new System.Drawing.Size(96, 30);
            this.lblLeaveTimer.TabIndex = 36;
            this.lblLeaveTimer.Text = "02:00";
            this.lblLeaveTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // picBackground1
            // 
            this.picBackground1.BackColor = System.Drawing.Color.Transparent;
            this.picBackground1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBackground1.Image = ((System.Drawing.Image)(resources.GetObject("picBackground1.Image")));
            this.picBackground1.Location = new System.Drawing.Point(542, 206);
            this.picBackground1.Margin = new System.Windows.Forms.Padding(2);
            this.picBackground1.Name = "picBackground1";
            this.picBackground1.Size = new System.Drawing.Size(353, 417);
            this.picBackground1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground1.TabIndex = 38;
            this.picBackground1.TabStop = false;
            this.picBackground1.Click += new System.EventHandler(this.picBackground1_Click);
            // 
            // picBackground4
            // 
            this.picBackground4.BackColor = System.Drawing.Color.Transparent;
            this.picBackground4.Image = global::BraneVia.Properties.Resources.fr6411h;
            this.picBackground4.Location = new System.Drawing.Point(1076, 627);
            this.picBackground4.Margin = new System.Windows.Forms.Padding(2);
            this.picBackground4.Name = "picBackground4";
            this.picBackground4.Size = new System.Drawing.Size(382, 278);
            this.picBackground4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground4.TabIndex = 37;
            this.picBackground4.TabStop = false;
            this.picBackground4.Click += new System.EventHandler(this.picBackground4_Click);
            // 
            // picBackground3
            // 
            this.picBackground3.BackColor = System.Drawing.Color.Transparent;
            this.picBackground3.Image = global::BraneVia.Properties.Resources.fr6432h;
            this.picBackground3.Location = new System.Drawing.Point(529, 627);
            this.picBackground3.Margin = new System.Windows.Forms.Padding(2);
            this.picBackground3.Name = "picBackground3";
            this.picBackground3.Size = new System.Drawing.Size(382, 278);
            this.picBackground3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground3.TabIndex = 18;
            this.picBackground3.TabStop = false;
            this.picBackground3.Click += new System.EventHandler(this.picBackground3_Click);
            // 
            // picBackground2
            // 
            this.picBackground2.BackColor = System.Drawing.Color.Transparent;
            this.picBackground2.Image = global::BraneVia.Properties.Resources.fr6422h;
            this.picBackground2.Location = new System.Drawing.Point(1076, 300);
            this.picBackground2.Margin = new System.Windows.Forms.Padding(2);
            this.picBackground2.Name = "picBackground2";
            this.picBackground2.Size = new System.Drawing.Size(382, 278);
            this.picBackground2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground2.TabIndex = 17;
            this.picBackground2.TabStop = false;
            this.picBackground2.Click += new System.EventHandler(this.picBackground2_Click);
            // 
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnForward.FlatAppearance.BorderSize = 0;
            this.btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForward.Image = global::BraneVia.Properties.Resources.forward;
            this.btnForward.Location = new System.Drawing.Point(1680, 450);
            this.btnForward.Margin = new System.Windows.Forms.Padding(0);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(195, 210);
            this.btnForward.TabIndex = 6;
            this.btnForward.TabStop = false;
            this.btnForward.UseVisualStyleBackColor = false;
            this.btnForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnForward_MouseDown);
            this.btnForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnForward_MouseUp);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.Transparent;
            this.btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Image = global::BraneVia.Properties.Resources.back;
            this.btnBack.Location = new System.Drawing.Point(50, 450);
            this.btnBack.Margin = new System.Windows.Forms.Padding(0);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(195, 210);
            this.btnBack.TabIndex = 5;
            this.btnBack.TabStop = false;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnBack_MouseDown);
            this.btnBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnBack_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneVia.Properties.Resources.frmFrame;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // frmFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.picBackground1);
            this.Controls.Add(this.picBackground4);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.picBackground3);
            this.Controls.Add(this.picBackground2);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFrame";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmFrame_Load);
            this.Shown += new System.EventHandler(this.frmFrame_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picBackground1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.PictureBox picBackground3;
        private System.Windows.Forms.PictureBox picBackground2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picBackground4;
        private System.Windows.Forms.PictureBox picBackground1;
    }
}
