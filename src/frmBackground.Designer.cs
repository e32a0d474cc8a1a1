namespace BraneVia
{
    partial class frmBackground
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.picReady = new System.Windows.Forms.PictureBox();
            this.picSelected = new System.Windows.Forms.PictureBox();
            this.picEvent = new System.Windows.Forms.PictureBox();
            this.picCharacter = new System.Windows.Forms.PictureBox();
            this.picBasic = new System.Windows.Forms.PictureBox();
            this.picSelectedBackground = new System.Windows.Forms.PictureBox();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picReady)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCharacter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBasic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectedBackground)).BeginInit();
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
            this.lblLeaveTimer.TabIndex = 37;
            this.lblLeaveTimer.Text = "02:00";
            this.lblLeaveTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.picReady);
            this.panel1.Controls.Add(this.picSelected);
            this.panel1.Location = new System.Drawing.Point(904, 350);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 531);
            this.panel1.TabIndex = 44;
            // 
            // picReady
            // 
            this.picReady.BackColor = System.Drawing.SystemColors.Control;
            this.picReady.Image = global::BraneVia.Properties.Resources.ready;
            this.picReady.Location = new System.Drawing.Point(10, 126);
            this.picReady.Name = "picReady";
            this.picReady.Size = new System.Drawing.Size(600, 276);
            this.picReady.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picReady.TabIndex = 45;
            this.picReady.TabStop = false;
            this.picReady.Visible = false;
            // 
            // picSelected
            // 
            this.picSelected.BackColor = System.Drawing.Color.Transparent;
            this.picSelected.Image = global::BraneVia.Properties.Resources.rectangle;
            this.picSelected.Location = new System.Drawing.Point(45, 24);
            this.picSelected.Name = "picSelected";
            this.picSelected.Size = new System.Drawing.Size(66, 86);
            this.picSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSelected.TabIndex = 29;
            this.picSelected.TabStop = false;
            this.picSelected.Visible = false;
            // 
            // picEvent
            // 
            this.picEvent.BackColor = System.Drawing.Color.Transparent;
            this.picEvent.Image = global::BraneVia.Properties.Resources.events;
            this.picEvent.Location = new System.Drawing.Point(1376, 300);
            this.picEvent.Margin = new System.Windows.Forms.Padding(2);
            this.picEvent.Name = "picEvent";
            this.picEvent.Size = new System.Drawing.Size(146, 37);
            this.picEvent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEvent.TabIndex = 43;
            this.picEvent.TabStop = false;
            this.picEvent.Click += new System.EventHandler(this.picEvent_Click);
            // 
            // picCharacter
            // 
            this.picCharacter.BackColor = System.Drawing.Color.Transparent;
            this.picCharacter.Image = global::BraneVia.Properties.Resources.character_s;
            this.picCharacter.Location = new System.Drawing.Point(904, 300);
            this.picCharacter.Margin = new System.Windows.Forms.Padding(2);
            this.picCharacter.Name = "picCharacter";
            this.picCharacter.Size = new System.Drawing.Size(146, 37);
            this.picCharacter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCharacter.TabIndex = 42;
            this.picCharacter.TabStop = false;
            this.picCharacter.Click += new System.EventHandler(this.picCharacter_Click);
            // 
            // picBasic
            // 
            this.picBasic.BackColor = System.Drawing.Color.Transparent;
            this.picBasic.Image = global::BraneVia.Properties.Resources.basic;
            this.picBasic.Location = new System.Drawing.Point(1143, 300);
            this.picBasic.Margin = new System.Windows.Forms.Padding(2);
            this.picBasic.Name = "picBasic";
            this.picBasic.Size = new System.Drawing.Size(146, 37);
            this.picBasic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBasic.TabIndex = 41;
            this.picBasic.TabStop = false;
            this.picBasic.Click += new System.EventHandler(this.picBasic_Click);
            // 
            // picSelectedBackground
            // 
            this.picSelectedBackground.BackColor = System.Drawing.Color.Transparent;
            this.picSelectedBackground.Location = new System.Drawing.Point(436, 383);
            this.picSelectedBackground.Margin = new System.Windows.Forms.Padding(2);
            this.picSelectedBackground.Name = "picSelectedBackground";
            this.picSelectedBackground.Size = new System.Drawing.Size(300, 400);
            this.picSelectedBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSelectedBackground.TabIndex = 38;
            this.picSelectedBackground.TabStop = false;
            // 
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForward.Image = global::BraneVia.Properties.Resources.forward;
            this.btnForward.Location = new System.Drawing.Point(1680, 450);
            this.btnForward.Margin = new System.Windows.Forms.Padding(2);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(195, 210);
            this.btnForward.TabIndex = 24;
            this.btnForward.TabStop = false;
            this.btnForward.UseVisualStyleBackColor = false;
            this.btnForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnForward_MouseDown);
            this.btnForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnForward_MouseUp);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.Transparent;
            this.btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Image = global::BraneVia.Properties.Resources.back;
            this.btnBack.Location = new System.Drawing.Point(50, 450);
            this.btnBack.Margin = new System.Windows.Forms.Padding(2);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(195, 210);
            this.btnBack.TabIndex = 23;
            this.btnBack.TabStop = false;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnBack_MouseDown);
            this.btnBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnBack_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::BraneVia.Properties.Resources.frmBackground;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1920, 1080);
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // frmBackground
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.picEvent);
            this.Controls.Add(this.picCharacter);
            this.Controls.Add(this.picBasic);
            this.Controls.Add(this.lblLeaveTimer);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.picSelectedBackground);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBackground";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmBackground";
            this.Load += new System.EventHandler(this.frmBackground_Load);
            this.Shown += new System.EventHandler(this.frmBackground_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picReady)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCharacter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBasic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectedBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblLeaveTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox picSelectedBackground;
        private System.Windows.Forms.PictureBox picBasic;
        private System.Windows.Forms.PictureBox picCharacter;
        private System.Windows.Forms.PictureBox picEvent;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox picSelected;
        private System.Windows.Forms.PictureBox picReady;
    }
}
