namespace BraneVia
{
    partial class frmPrintCount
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
            this.lblPrintCount = new System.Windows.Forms.Label();
            this.lblTotalPrice = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.picMinus = new System.Windows.Forms.PictureBox();
            this.picPlus = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.picForward = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picForward)).BeginInit();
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
            // lblPrintCount
            // 
            this.lblPrintCount.BackColor = System.Drawing.Color.Transparent;
            this.lblPrintCount.Font = new System.Drawing.Font("굴림", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPrintCount.ForeColor = System.Drawing.Color.Black;
            this.lblPrintCount.Location = new System.Drawing.Point(819, 453);
            this.lblPrintCount.Name = "lblPrintCount";
            this.lblPrintCount.Size = new System.Drawing.Size(282, 124);
            this.lblPrintCount.TabIndex = 14;
            this.lblPrintCount.Text = "1";
            this.lblPrintCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotalPrice
            // 
            this.lblTotalPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalPrice.Font = new System.Drawing.Font("굴림", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTotalPrice.ForeColor = System.Drawing.Color.Black;
            this.lblTotalPrice.Location = new System.Drawing.Point(760, 720);
            this.lblTotalPrice.Name = "lblTotalPrice";
            this.lblTotalPrice.Size = new System.Drawing.Size(400, 124);
            this.lblTotalPrice.TabIndex = 15;
            this.lblTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // picMinus
            // 
            this.picMinus.BackColor = System.Drawing.Color.Transparent;
            this.picMinus.Image = global::BraneVia.Properties.Resources.minus;
            this.picMinus.Location = new System.Drawing.Point(625, 453);
            this.picMinus.Name = "picMinus";
            this.picMinus.Size = new System.Drawing.Size(124, 124);
            this.picMinus.TabIndex = 28;
            this.picMinus.TabStop = false;
            this.picMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMinus_MouseDown);
            this.picMinus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMinus_MouseUp);
            // 
            // picPlus
            // 
            this.picPlus.BackColor = System.Drawing.Color.Transparent;
            this.picPlus.Image = global::BraneVia.Properties.Resources.plus;
            this.picPlus.Location = new System.Drawing.Point(1171, 453);
            this.picPlus.Name = "picPlus";
            this.picPlus.Size = new System.Drawing.Size(124, 124);
            this.picPlus.TabIndex = 29;
            this.picPlus.TabStop = false;
            this.picPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPlus_MouseDown);
            this.picPlus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picPlus_MouseUp);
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
            // picForward
            // 
            this.picForward.BackColor = System.Drawing.Color.Transparent;
            this.picForward.Image = global::BraneVia.Properties.Resources.forward;
            this.picForward.Location = new System.Drawing.Point(1680, 450);
            this.picForward.Name = "picForward";
            this.picForward.Size = new System.Drawing.Size(195, 210);
            this.picForward.TabIndex = 6;
            this.picForward.TabStop = false;
            this.picForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picForward_MouseDown);
            this.picForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picForward_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneVia.Properties.Resources.frmPrintCount;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // frmPrintCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.picMinus);
            this.Controls.Add(this.picPlus);
            this.Controls.Add(this.picBack);
            this.Controls.Add(this.picForward);
            this.Controls.Add(this.lblPrintCount);
            this.Controls.Add(this.lblTotalPrice);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintCount";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmPrintCount_Load);
            this.Shown += new System.EventHandler(this.frmPrintCount_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Label lblPrintCount;
        private System.Windows.Forms.Label lblTotalPrice;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picMinus;
        private System.Windows.Forms.PictureBox picPlus;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.PictureBox picForward;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
