/*
 * Lets a kiosk user choose how many prints to order, between 1 and 10, and shows the price,
 * keeping both the count and the total on the MDI parent frmMain so that later screens can read
 * them. Load caches the parent and sets a 120-second countdown, Shown starts the one-second timer,
 * and when the countdown reaches zero the app returns to the welcome screen. Each image button
 * plays a click and shows its pressed image on MouseDown, then restores its normal image and acts
 * on MouseUp. Minus and plus change the count within its bounds and reprice, while back and
 * forward switch to the background and payment screens.
 */
using System;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmPrintCount : Form
    {
        /// <summary>
        /// Set in Load from MdiParent and used by every handler, so this form must be shown as an
        /// MDI child of frmMain.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// Decremented once per tick and checked for zero right after, so it never goes below zero.
        /// </summary>
        private ushort leaveSeconds;

        private const ushort MIN_PRINT_COUNT = 1;
        private const ushort MAX_PRINT_COUNT = 10;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Makes Windows paint the form and its children bottom-to-top with double
                // buffering, which cuts flicker from the overlapping transparent controls.
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        public frmPrintCount()
        {
            InitializeComponent();

            // Parenting to pictureBox1 lets the transparent controls show the full-screen
            // background image instead of the form.
            picMinus.Parent = pictureBox1;
            picPlus.Parent = pictureBox1;
            picBack.Parent = pictureBox1;
            picForward.Parent = pictureBox1;
            lblPrintCount.Parent = pictureBox1;
            lblTotalPrice.Parent = pictureBox1;
            lblLeaveTimer.Parent = pictureBox1;
        }

        private void frmPrintCount_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;

            // Two minutes, matching the designer's initial "02:00" label text.
            leaveSeconds = 120;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            // The count starts from frmMain's value, which PropertyInit sets to 1.
            UpdatePrice();
        }

        private void frmPrintCount_Shown(object sender, EventArgs e)
        {
            timer1.Start();
        }

        /// <summary>
        /// The first print costs the unit price of the chosen frame (the 2-inch-cut price for the
        /// cut layout) and each extra print adds AddPrice; for example 5000 + 2000 × 2 = 9000 for
        /// three prints.
        /// </summary>
        private void UpdatePrice()
        {
            // nPrintCount is at least 1 here, so the extra-print term is never negative; at the
            // 10-print maximum with the example prices this gives 5000 + 2000 × 9 = 23000.
            parent.dTotalPrice = (parent.bFrame2inchCut ? parent.CutUnitPrice : parent.UnitPrice) + parent.AddPrice * (parent.nPrintCount - 1);

            lblPrintCount.Text = parent.nPrintCount.ToString();
            lblTotalPrice.Text = ((UInt32)parent.dTotalPrice).ToString();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            leaveSeconds--;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            // Checking for zero right after the decrement stops the ushort from wrapping around to
            // 65535 on a later tick.
            if (leaveSeconds == 0)
            {
                // The timer is stopped and disposed before the screen switch, so no further tick
                // can fire on this form.
                timer1.Stop();
                timer1.Dispose();

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        private void picMinus_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picMinus.Image = Properties.Resources.minus_s;
        }

        private void picMinus_MouseUp(object sender, MouseEventArgs e)
        {
            picMinus.Image = Properties.Resources.minus;

            // At 1, a minus press only restores the button image, and the count and price stay as
            // they are.
            if (parent.nPrintCount > MIN_PRINT_COUNT)
            {
                parent.nPrintCount--;
                UpdatePrice();
            }
        }

        private void picPlus_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picPlus.Image = Properties.Resources.plus_s;
        }

        private void picPlus_MouseUp(object sender, MouseEventArgs e)
        {
            picPlus.Image = Properties.Resources.plus;

            // At 10, a plus press likewise changes nothing but the image.
            if (parent.nPrintCount < MAX_PRINT_COUNT)
            {
                parent.nPrintCount++;
                UpdatePrice();
            }
        }

        private void picBack_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picBack.Image = Properties.Resources.back_s;
        }

        private void picBack_MouseUp(object sender, MouseEventArgs e)
        {
            picBack.Image = Properties.Resources.back;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_BACKGROUND);
        }

        private void picForward_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picForward.Image = Properties.Resources.forward_s;
        }

        private void picForward_MouseUp(object sender, MouseEventArgs e)
        {
            picForward.Image = Properties.Resources.forward;

            // frmPayment shows dTotalPrice as the amount to pay.
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT);
        }
    }
}
