namespace BraneVia
{
    partial class frmFrameXY
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblLeaveTimer = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.picHorizontal = new System.Windows.Forms.PictureBox();
            this.picVertical = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picHorizontal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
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
            this.lblLeaveTimer.TabIndex = 19;
            this.lblLeaveTimer.Text = "02:00";
            this.lblLeaveTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // picHorizontal
            // 
            this.picHorizontal.BackColor = System.Drawing.Color.Transparent;
            this.picHorizontal.Image = global::BraneVia.Properties.Resources.horizontal;
            this.picHorizontal.Location = new System.Drawing.Point(404, 338);
            this.picHorizontal.Name = "picHorizontal";
            this.picHorizontal.Size = new System.Drawing.Size(556, 405);
            this.picHorizontal.TabIndex = 28;
            this.picHorizontal.TabStop = false;
            this.picHorizontal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picHorizontal_MouseDown);
            this.picHorizontal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picHorizontal_MouseUp);
            // 
            // picVertical
            // 
            this.picVertical.BackColor = System.Drawing.Color.Transparent;
            this.picVertical.Image = global::BraneVia.Properties.Resources.vertical;
            this.picVertical.Location = new System.Drawing.Point(976, 338);
            this.picVertical.Name = "picVertical";
            this.picVertical.Size = new System.Drawing.Size(556, 405);
            this.picVertical.TabIndex = 29;
            this.picVertical.TabStop = false;
            this.picVertical.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picVertical_MouseDown);
            this.picVertical.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picVertical_MouseUp);
            // 
            // picBack
            // 
            this.picBack.BackColor = System.Drawing.Color.Transparent;
            this.picBack.Image = global::BraneVia.Properties.Resources.back;
            this.picBack.Location = new System.Drawing.Point(50, 450);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(195, 210);
            this.picBack.TabIndex = 5;
            this.picBack.TabStop = false;
            this.picBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBack_MouseDown);
            this.picBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picBack_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneVia.Properties.Resources.frmFrameXY;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // frmFrameXY
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.picHorizontal);
            this.Controls.Add(this.picVertical);
            this.Controls.Add(this.picBack);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFrameXY";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmFrameXY_Load);
            this.Shown += new System.EventHandler(this.frmFrameXY_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picHorizontal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picHorizontal;
        private System.Windows.Forms.PictureBox picVertical;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
