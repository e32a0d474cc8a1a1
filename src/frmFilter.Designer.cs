namespace BraneVia
{
    partial class frmFilter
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
            this.lblLeaveTimer = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnForward = new System.Windows.Forms.Button();
            this.picBlur2 = new System.Windows.Forms.PictureBox();
            this.picBlur = new System.Windows.Forms.PictureBox();
            this.picSelectedPicture = new System.Windows.Forms.PictureBox();
            this.picDarker = new System.Windows.Forms.PictureBox();
            this.picBrighter = new System.Windows.Forms.PictureBox();
            this.picBlackAndWhite = new System.Windows.Forms.PictureBox();
            this.picOrigin = new System.Windows.Forms.PictureBox();
            this.picBackground1 = new System.Windows.Forms.PictureBox();
            this.picBtnOrigin = new System.Windows.Forms.PictureBox();
            this.picBtnBlackAndWhite = new System.Windows.Forms.PictureBox();
            this.picBtnBrighter = new System.Windows.Forms.PictureBox();
            this.picBtnDarker = new System.Windows.Forms.PictureBox();
            this.picBtnSharp = new System.Windows.Forms.PictureBox();
            this.picBtnBlur = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBlur2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBlur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectedPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDarker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrighter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBlackAndWhite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOrigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnOrigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBlackAndWhite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBrighter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnDarker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnSharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBlur)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLeaveTimer
            // 
            this.lblLeaveTimer.BackColor = System.Drawing.Color.Transparent;
            this.lblLeaveTimer.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLeaveTimer.ForeColor = System.Drawing.Color.IndianRed;
            this.lblLeaveTimer.Location = new System.Drawing.Point(1800, 25);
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
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnForward.Enabled = false;
            this.btnForward.FlatAppearance.BorderSize = 0;
            this.btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForward.Image = global::BraneVia.Properties.Resources.print;
            this.btnForward.Location = new System.Drawing.Point(1612, 769);
            this.btnForward.Margin = new System.Windows.Forms.Padding(2);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(182, 220);
            this.btnForward.TabIndex = 26;
            this.btnForward.TabStop = false;
            this.btnForward.UseVisualStyleBackColor = false;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // picBlur2
            // 
            this.picBlur2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBlur2.Location = new System.Drawing.Point(1403, 667);
            this.picBlur2.Name = "picBlur2";
            this.picBlur2.Size = new System.Drawing.Size(180, 120);
            this.picBlur2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBlur2.TabIndex = 25;
            this.picBlur2.TabStop = false;
            this.picBlur2.Click += new System.EventHandler(this.picBlur2_Click);
            // 
            // picBlur
            // 
            this.picBlur.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBlur.Location = new System.Drawing.Point(1212, 667);
            this.picBlur.Name = "picBlur";
            this.picBlur.Size = new System.Drawing.Size(180, 120);
            this.picBlur.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBlur.TabIndex = 24;
            this.picBlur.TabStop = false;
            this.picBlur.Click += new System.EventHandler(this.picBlur_Click);
            // 
            // picSelectedPicture
            // 
            this.picSelectedPicture.Location = new System.Drawing.Point(243, 361);
            this.picSelectedPicture.Name = "picSelectedPicture";
            this.picSelectedPicture.Size = new System.Drawing.Size(660, 440);
            this.picSelectedPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSelectedPicture.TabIndex = 23;
            this.picSelectedPicture.TabStop = false;
            // 
            // picDarker
            // 
            this.picDarker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picDarker.Location = new System.Drawing.Point(1021, 667);
            this.picDarker.Name = "picDarker";
            this.picDarker.Size = new System.Drawing.Size(180, 120);
            this.picDarker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDarker.TabIndex = 20;
            this.picDarker.TabStop = false;
            this.picDarker.Click += new System.EventHandler(this.picDarker_Click);
            // 
            // picBrighter
            // 
            this.picBrighter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBrighter.Location = new System.Drawing.Point(1403, 361);
            this.picBrighter.Name = "picBrighter";
            this.picBrighter.Size = new System.Drawing.Size(180, 120);
            this.picBrighter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBrighter.TabIndex = 19;
            this.picBrighter.TabStop = false;
            this.picBrighter.Click += new System.EventHandler(this.picBrighter_Click);
            // 
            // picBlackAndWhite
            // 
            this.picBlackAndWhite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBlackAndWhite.Location = new System.Drawing.Point(1212, 361);
            this.picBlackAndWhite.Name = "picBlackAndWhite";
            this.picBlackAndWhite.Size = new System.Drawing.Size(180, 120);
            this.picBlackAndWhite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBlackAndWhite.TabIndex = 18;
            this.picBlackAndWhite.TabStop = false;
            this.picBlackAndWhite.Click += new System.EventHandler(this.picBlackAndWhite_Click);
            // 
            // picOrigin
            // 
            this.picOrigin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picOrigin.Location = new System.Drawing.Point(1021, 361);
            this.picOrigin.Name = "picOrigin";
            this.picOrigin.Size = new System.Drawing.Size(180, 120);
            this.picOrigin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picOrigin.TabIndex = 17;
            this.picOrigin.TabStop = false;
            this.picOrigin.Click += new System.EventHandler(this.picOrigin_Click);
            // 
            // picBackground1
            // 
            this.picBackground1.Image = global::BraneVia.Properties.Resources.frmFilter;
            this.picBackground1.Location = new System.Drawing.Point(0, 0);
            this.picBackground1.Margin = new System.Windows.Forms.Padding(0);
            this.picBackground1.Name = "picBackground1";
            this.picBackground1.Size = new System.Drawing.Size(1920, 1080);
            this.picBackground1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground1.TabIndex = 21;
            this.picBackground1.TabStop = false;
            // 
            // picBtnOrigin
            // 
            this.picBtnOrigin.Image = global::BraneVia.Properties.Resources.origin_s;
            this.picBtnOrigin.Location = new System.Drawing.Point(1061, 487);
            this.picBtnOrigin.Name = "picBtnOrigin";
            this.picBtnOrigin.Size = new System.Drawing.Size(104, 37);
            this.picBtnOrigin.TabIndex = 38;
            this.picBtnOrigin.TabStop = false;
            this.picBtnOrigin.Click += new System.EventHandler(this.picOrigin_Click);
            // 
            // picBtnBlackAndWhite
            // 
            this.picBtnBlackAndWhite.Image = global::BraneVia.Properties.Resources.black;
            this.picBtnBlackAndWhite.Location = new System.Drawing.Point(1255, 487);
            this.picBtnBlackAndWhite.Name = "picBtnBlackAndWhite";
            this.picBtnBlackAndWhite.Size = new System.Drawing.Size(104, 37);
            this.picBtnBlackAndWhite.TabIndex = 39;
            this.picBtnBlackAndWhite.TabStop = false;
            this.picBtnBlackAndWhite.Click += new System.EventHandler(this.picBlackAndWhite_Click);
            // 
            // picBtnBrighter
            // 
            this.picBtnBrighter.Image = global::BraneVia.Properties.Resources.bright;
            this.picBtnBrighter.Location = new System.Drawing.Point(1451, 487);
            this.picBtnBrighter.Name = "picBtnBrighter";
            this.picBtnBrighter.Size = new System.Drawing.Size(104, 37);
            this.picBtnBrighter.TabIndex = 40;
            this.picBtnBrighter.TabStop = false;
            this.picBtnBrighter.Click += new System.EventHandler(this.picBrighter_Click);
            // 
            // picBtnDarker
            // 
            this.picBtnDarker.Image = global::BraneVia.Properties.Resources.dark;
            this.picBtnDarker.Location = new System.Drawing.Point(1061, 793);
            this.picBtnDarker.Name = "picBtnDarker";
            this.picBtnDarker.Size = new System.Drawing.Size(104, 37);
            this.picBtnDarker.TabIndex = 41;
            this.picBtnDarker.TabStop = false;
            this.picBtnDarker.Click += new System.EventHandler(this.picDarker_Click);
            // 
            // picBtnSharp
            // 
            this.picBtnSharp.Image = global::BraneVia.Properties.Resources.sharp;
            this.picBtnSharp.Location = new System.Drawing.Point(1255, 793);
            this.picBtnSharp.Name = "picBtnSharp";
            this.picBtnSharp.Size = new System.Drawing.Size(104, 37);
            this.picBtnSharp.TabIndex = 42;
            this.picBtnSharp.TabStop = false;
            this.picBtnSharp.Click += new System.EventHandler(this.picBlur_Click);
            // 
            // picBtnBlur
            // 
            this.picBtnBlur.Image = global::BraneVia.Properties.Resources.blur;
            this.picBtnBlur.Location = new System.Drawing.Point(1451, 793);
            this.picBtnBlur.Name = "picBtnBlur";
            this.picBtnBlur.Size = new System.Drawing.Size(104, 37);
            this.picBtnBlur.TabIndex = 43;
            this.picBtnBlur.TabStop = false;
            this.picBtnBlur.Click += new System.EventHandler(this.picBlur2_Click);
            // 
            // frmFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.picBtnBlur);
            this.Controls.Add(this.picBtnBrighter);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.picBtnSharp);
            this.Controls.Add(this.picBtnDarker);
            this.Controls.Add(this.picBtnBlackAndWhite);
            this.Controls.Add(this.picBtnOrigin);
            this.Controls.Add(this.picBlur2);
            this.Controls.Add(this.picBlur);
            this.Controls.Add(this.picSelectedPicture);
            this.Controls.Add(this.picDarker);
            this.Controls.Add(this.picBrighter);
            this.Controls.Add(this.picBlackAndWhite);
            this.Controls.Add(this.picOrigin);
            this.Controls.Add(this.picBackground1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmFilter_Load);
            this.Shown += new System.EventHandler(this.frmFilter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picBlur2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBlur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectedPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDarker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrighter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBlackAndWhite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOrigin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnOrigin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBlackAndWhite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBrighter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnDarker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnSharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnBlur)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox picDarker;
        private System.Windows.Forms.PictureBox picBrighter;
        private System.Windows.Forms.PictureBox picBlackAndWhite;
        private System.Windows.Forms.PictureBox picOrigin;
        private System.Windows.Forms.PictureBox picBackground1;
        private System.Windows.Forms.PictureBox picSelectedPicture;
        private System.Windows.Forms.PictureBox picBlur2;
        private System.Windows.Forms.PictureBox picBlur;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picBtnOrigin;
        private System.Windows.Forms.PictureBox picBtnBlackAndWhite;
        private System.Windows.Forms.PictureBox picBtnBrighter;
        private System.Windows.Forms.PictureBox picBtnDarker;
        private System.Windows.Forms.PictureBox picBtnSharp;
        private System.Windows.Forms.PictureBox picBtnBlur;
    }
}
