/*
 * Runs the payment-method selection screen as an MDI child of frmMain. On load it takes the total
 * price from the parent, shows it as a whole number, and starts a 120-second countdown on a
 * one-second WinForms timer. Each tick stops the timer and restarts it only while nothing has
 * happened. When the count hits zero, or IsCompleted holds success or fail, the tick releases any
 * open devices through CloseInstance and asks the parent for another screen. Pressing the card or
 * cash image stops and disposes the timer, and releasing it moves the parent to the matching
 * payment screen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

namespace BraneVia
{
    public partial class frmPayment : Form
    {
        /// <summary>
        /// Outcome states read by timer1_Tick; only PAYMENT_IDLE keeps the countdown going.
        /// </summary>
        enum PAYMENT_STATE { PAYMENT_IDLE = 0, PAYMENT_SUCCESS, PAYMENT_FAIL};

        frmMain parent;
        /// <summary>
        /// Whole-unit amount shown to the user; the cast in Load drops any fraction, so 12500.7
        /// becomes 12500.
        /// </summary>
        UInt32 uintNeedMoney;
        double dInputBillTotal;
        /// <summary>
        /// Seconds left on the countdown, set to 120 in Load.
        /// </summary>
        UInt16 nRemainCount;
        /// <summary>
        /// Checked on every tick; it is set back to idle whenever the form leaves, so a stale
        /// outcome cannot fire twice.
        /// </summary>
        PAYMENT_STATE IsCompleted;
        /// <summary>
        /// Device handles released by CloseInstance; null means there is nothing to close.
        /// </summary>
        TL3600 tL3600;
        OnePlus oneplus;

        /// <summary>
        /// Created in Load rather than by the designer; each press or home handler stops and
        /// disposes it.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        public event EventHandler ReceiveCardReader;
        public event EventHandler ReceiveCashDetector;

        /// <summary>
        /// ORs one extended-style bit into the creation parameters, keeping every style the base
        /// Form already set.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        public frmPayment()
        {
            InitializeComponent();

            // Reparenting onto the full-screen background picture box lets the transparent images
            // show that picture behind them instead of the bare form.
            picCard.Parent = pictureBox1;
            picCash.Parent = pictureBox1;
        }

        private void frmPayment_Load(object sender, EventArgs e)
        {
            parent = (frmMain)(this.MdiParent);

            lblLeaveTimer.BackColor = Color.Transparent;
            lblLeaveTimer.Parent = pictureBox1;

            lblNeedMoney.BackColor = Color.Transparent;
            lblNeedMoney.Parent = pictureBox1;

            IsCompleted = PAYMENT_STATE.PAYMENT_IDLE;

            dInputBillTotal = 0;

            // Starts the real total equal to the listed total; later screens read both values from
            // the parent.
            parent.dRealTotalPrice = parent.dTotalPrice;

            uintNeedMoney = (UInt32)(parent.dTotalPrice);
            lblNeedMoney.Text = uintNeedMoney.ToString();

            nRemainCount = 120;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(nRemainCount);

            // Clears any method chosen on an earlier visit before the user picks again.
            parent.nPaymentMethod = frmMain.PAYMENT_METHOD.METHOD_NONE;

            timer1 = new System.Windows.Forms.Timer();
            timer1.Enabled = true;
            timer1.Tick += new System.EventHandler(timer1_Tick);
            timer1.Interval = 1000;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first means the timer runs again only through the final else, so any branch
            // that navigates also ends the countdown.
            timer1.Stop();

            // Guards the unsigned counter, which would wrap to 65535 if decremented at zero.
            if (nRemainCount > 0)
            {
                nRemainCount--;
            }

            // Example: 75 seconds gives 1 and 15, shown as "01:15".
            UInt16 nMinute = (UInt16)(nRemainCount / 60);
            UInt16 nSecond = (UInt16)(nRemainCount % 60);
            string timer = String.Format("{0}:{1}", nMinute.ToString("D2"), nSecond.ToString("D2"));
            lblLeaveTimer.Text = timer;

            // Timeout is tested before the outcome states, so it wins if both apply on the same
            // tick.
            if (nRemainCount == 0)
            {
                CloseInstance();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
                IsCompleted = PAYMENT_STATE.PAYMENT_IDLE;
            }
            else if (IsCompleted == PAYMENT_STATE.PAYMENT_SUCCESS)
            {
                IsCompleted = PAYMENT_STATE.PAYMENT_IDLE;
                CloseInstance();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT_CARD);
            }
            else if (IsCompleted == PAYMENT_STATE.PAYMENT_FAIL)
            {
                IsCompleted = PAYMENT_STATE.PAYMENT_IDLE;
                CloseInstance();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
            else
            {
                timer1.Start();
            }
        }

        private void showSelectedImg(int x, int y)
        {
        }

        private void picCard_MouseDown(object sender, MouseEventArgs e)
        {
            // Killing the countdown on press keeps a tick from navigating away while the user is
            // choosing.
            timer1.Stop();
            timer1.Dispose();

            parent.PlayClickSound();

            // Shows the pressed-state image; MouseUp puts the normal one back.
            picCard.Image = Properties.Resources.card_s;
        }

        private void picCard_MouseUp(object sender, MouseEventArgs e)
        {
            picCard.Image = Properties.Resources.card;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT_CARD);
        }

        private void picCash_MouseDown(object sender, MouseEventArgs e)
        {
            timer1.Stop();
            timer1.Dispose();

            parent.PlayClickSound();

            picCash.Image = Properties.Resources.cash_s;
        }

        private void picCash_MouseUp(object sender, MouseEventArgs e)
        {
            picCash.Image = Properties.Resources.cash;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT_CASH);           
        }

        /// <summary>
        /// Stops the countdown, releases devices, then plays the click and returns to the welcome
        /// screen.
        /// </summary>
        private void picHome_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            timer1.Dispose();

            CloseInstance();            
            parent.PlayClickSound();

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
        }

        /// <summary>
        /// Each device is told to stop or clear before its serial port closes. Nulling the handles
        /// makes a second call do nothing.
        /// </summary>
        private void CloseInstance()
        {
            if (tL3600 != null)
            {
                tL3600.RequestWaitForPayment();
                tL3600.CloseSerial();
                tL3600 = null;
            }
            if (oneplus != null)
            {
                oneplus.ClearInput();
                oneplus.CloseSerial();
                oneplus = null;
            }
        }
    }
}
