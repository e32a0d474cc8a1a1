/*
 * A countdown screen where the customer picks a horizontal or vertical sub-frame layout, or goes
 * back. Load takes the MDI parent and sets the count, and Shown starts the timer. Each button
 * shows its pressed image on MouseDown. On MouseUp it restores the image and asks the parent to
 * switch screens. A direction choice stores 'h' or 'v' in the parent before the frame screen is
 * shown. When the count reaches zero, the welcome screen is shown.
 */
using System;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmFrameXY : Form
    {
        /// <summary>
        /// Taken from MdiParent in Load, so this form only works as an MDI child of frmMain.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// Starts at 120 in Load and drops by one per tick, so 120 becomes "02:00" if GetTimeFormat
        /// shows minutes and seconds.
        /// </summary>
        private ushort leaveSeconds;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Double-buffers the window with its children so transparent controls over the
                // image repaint without flicker.
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        public frmFrameXY()
        {
            InitializeComponent();

            // Parenting to pictureBox1 lets the transparent controls show the full-screen
            // background image instead of the form.
            picHorizontal.Parent = pictureBox1;
            picVertical.Parent = pictureBox1;
            picBack.Parent = pictureBox1;
            lblLeaveTimer.Parent = pictureBox1;
        }

        private void frmFrameXY_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;

            leaveSeconds = 120;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);
        }

        private void frmFrameXY_Shown(object sender, EventArgs e)
        {
            // Starting here rather than in Load begins the countdown once the screen is visible.
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            leaveSeconds--;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            // The timer stops at zero, so the unsigned count never wraps to 65535.
            if (leaveSeconds == 0)
            {
                timer1.Stop();
                timer1.Dispose();

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        private void picHorizontal_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picHorizontal.Image = Properties.Resources.horizontal_s;
        }

        private void picHorizontal_MouseUp(object sender, MouseEventArgs e)
        {
            picHorizontal.Image = Properties.Resources.horizontal;

            // frmFrame lays out its four sub-frames from this direction.
            parent.chSubframeDirection = 'h';
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME);
        }

        private void picVertical_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picVertical.Image = Properties.Resources.vertical_s;
        }

        private void picVertical_MouseUp(object sender, MouseEventArgs e)
        {
            picVertical.Image = Properties.Resources.vertical;

            // Set before ShowChildForm, as with 'h', so the frame screen reads the new direction.
            parent.chSubframeDirection = 'v';
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME);
        }

        private void picBack_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picBack.Image = Properties.Resources.back_s;
        }

        private void picBack_MouseUp(object sender, MouseEventArgs e)
        {
            picBack.Image = Properties.Resources.back;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
        }
    }
}
