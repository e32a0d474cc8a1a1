namespace BraneVia
{
    partial class frmPaymentCash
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
            this.lblNeedMoney = new System.Windows.Forms.Label();
            this.lblInputMoney = new System.Windows.Forms.Label();
            this.lblLeaveTimer = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNeedMoney
            // 
            this.lblNeedMoney.Font = new System.Drawing.Font("굴림", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblNeedMoney.ForeColor = System.Drawing.Color.Black;
            this.lblNeedMoney.Location = new System.Drawing.Point(1113, 439);
            this.lblNeedMoney.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNeedMoney.Name = "lblNeedMoney";
            this.lblNeedMoney.Size = new System.Drawing.Size(282, 124);
            this.lblNeedMoney.TabIndex = 14;
            this.lblNeedMoney.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInputMoney
            // 
            this.lblInputMoney.Font = new System.Drawing.Font("굴림", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblInputMoney.ForeColor = System.Drawing.Color.Black;
            this.lblInputMoney.Location = new System.Drawing.Point(1113, 589);
            this.lblInputMoney.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblInputMoney.Name = "lblInputMoney";
            this.lblInputMoney.Size = new System.Drawing.Size(282, 124);
            this.lblInputMoney.TabIndex = 15;
            this.lblInputMoney.Text = "0";
            this.lblInputMoney.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLeaveTimer
            // 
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
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraneVia.Properties.Resources.frmPaymentCash;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // frmPaymentCash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.lblInputMoney);
            this.Controls.Add(this.lblNeedMoney);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPaymentCash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmPaymentCash_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblNeedMoney;
        private System.Windows.Forms.Label lblInputMoney;
        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
