/*
 * Lets the user pick one of four photo frame layouts, shown as four clickable pictures over a
 * full-screen background image, and stores the choice in shared fields of the MDI parent:
 * nSelectedFrame, bFrame2inchCut and chPictureDirection. On load it reads
 * parent.chSubframeDirection to choose between a vertical and a horizontal set of images and
 * positions, rebuilds the static structFrames table and highlights the first option. A click on a
 * picture records its index and swaps in the highlighted image, while Back and Forward change the
 * parent's state through ShowChildForm. A one-second timer counts down from 120 seconds and
 * returns to the welcome state when it reaches zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmFrame : Form
    {
        /// <summary>
        /// Holds the normal and highlighted image of one frame option, plus the direction
        /// characters that are copied to the parent when the option is picked.
        /// </summary>
        private struct imageFrames
        {
            public System.Drawing.Image img;
            public System.Drawing.Image selectedImg;
            public char chPictureDirection;
            public char chSubframeDirection;
        }
        /// <summary>
        /// One row of the static structFrames table: a frame ID with the bitmap whose resource name
        /// ends in v (nResource) and the one ending in h (nResourceH).
        /// </summary>
        public struct STRUCT_FRAMES
        {
            public frmMain.PHOTO_FRAMES nFrameID;
            public System.Drawing.Bitmap nResource;
            public System.Drawing.Bitmap nResourceH;
        }


        /// <summary>
        /// Set in frmFrame_Load from MdiParent, so the form must be shown as an MDI child of a
        /// frmMain. Every handler reads or writes the shared selection state through this field.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// These three indexes form a window of three consecutive values: btnLeft_MouseUp and
        /// btnRight_MouseUp always recompute the second and third as first + 1 and first + 2.
        /// </summary>
        private ushort firstImageIndex {
            get;
            set;
        }
        private ushort secondImageIndex {
            get;
            set;
        }

        private ushort thirdImageIndex {
            get;
            set;
        }
        /// <summary>
        /// Seconds left before the countdown leaves this screen; reset to 120 on each load.
        /// </summary>
        private ushort leaveSeconds;
        /// <summary>
        /// Chooses which window limits btnLeft_MouseUp and btnRight_MouseUp apply; set to false on
        /// load.
        /// </summary>
        private bool bCutCheck;

        /// <summary>
        /// Entries 0 to 3 map to picBackground1 to picBackground4. The vertical set is used when
        /// parent.chSubframeDirection is 'v' or 'V', the horizontal set otherwise.
        /// </summary>
        private imageFrames[] verticalSubFrames = new imageFrames[4];
        private imageFrames[] horizontalSubFrames = new imageFrames[4];
        /// <summary>
        /// Static, so all instances share it; InitFrameStruct replaces it on every load.
        /// </summary>
        public static STRUCT_FRAMES[] structFrames;

        public frmFrame()
        {
            InitializeComponent();
            // Reparenting onto pictureBox1 makes the Transparent back colors show the full-screen
            // background picture instead of the form behind it.
            picBackground1.Parent = pictureBox1;
            picBackground2.Parent = pictureBox1;
            picBackground3.Parent = pictureBox1;
            picBackground4.Parent = pictureBox1;
            lblLeaveTimer.Parent = pictureBox1;

            // Transparent hover and press colors stop the flat buttons from flashing a highlight;
            // the image swap in the mouse handlers is the only press feedback.
            btnBack.FlatAppearance.BorderSize = 0;
            btnBack.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnBack.BackColor = Color.Transparent;
            btnBack.Parent = pictureBox1;

            btnForward.FlatAppearance.BorderSize = 0;
            btnForward.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnForward.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnForward.BackColor = Color.Transparent;
            btnForward.Parent = pictureBox1;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                // ORs one extended style bit into the base Form's CreateParams, so all other style
                // bits are kept.
                parms.ExStyle |= 0x02000000;
                return parms;
            }
        }

        private void frmFrame_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;
            // 120 seconds matches the designer's label text "02:00"; the first tick shows "01:59".
            leaveSeconds = 120;

            // Entry 0 of each set has the opposite picture direction to its set: 'v' here, and 'h'
            // in verticalSubFrames[0]. Entries 1 to 3 match their set's direction.
            horizontalSubFrames[0].img = Properties.Resources.fr6242v;
            horizontalSubFrames[0].selectedImg = Properties.Resources.fr6242v_s;
            horizontalSubFrames[0].chPictureDirection = 'v';
            horizontalSubFrames[0].chSubframeDirection = 'h';

            horizontalSubFrames[1].img = Properties.Resources.fr6422h;
            horizontalSubFrames[1].selectedImg = Properties.Resources.fr6422h_s;
            horizontalSubFrames[1].chPictureDirection = 'h';
            horizontalSubFrames[1].chSubframeDirection = 'h';
            horizontalSubFrames[2].img = Properties.Resources.fr6432h;
            horizontalSubFrames[2].selectedImg = Properties.Resources.fr6432h_s;
            horizontalSubFrames[2].chPictureDirection = 'h';
            horizontalSubFrames[2].chSubframeDirection = 'h';
            horizontalSubFrames[3].img = Properties.Resources.fr6411h;
            horizontalSubFrames[3].selectedImg = Properties.Resources.fr6411h_s;
            horizontalSubFrames[3].chPictureDirection = 'h';
            horizontalSubFrames[3].chSubframeDirection = 'h';


            verticalSubFrames[0].img = Properties.Resources.fr6242h;
            verticalSubFrames[0].selectedImg = Properties.Resources.fr6242h_s;
            verticalSubFrames[0].chPictureDirection = 'h';
            verticalSubFrames[0].chSubframeDirection = 'v';
            verticalSubFrames[1].img = Properties.Resources.fr6422v;
            verticalSubFrames[1].selectedImg = Properties.Resources.fr6422v_s;
            verticalSubFrames[1].chPictureDirection = 'v';
            verticalSubFrames[1].chSubframeDirection = 'v';
            verticalSubFrames[2].img = Properties.Resources.fr6432v;
            verticalSubFrames[2].selectedImg = Properties.Resources.fr6432v_s;
            verticalSubFrames[2].chPictureDirection = 'v';
            verticalSubFrames[2].chSubframeDirection = 'v';
            verticalSubFrames[3].img = Properties.Resources.fr6411v;
            verticalSubFrames[3].selectedImg = Properties.Resources.fr6411v_s;
            verticalSubFrames[3].chPictureDirection = 'v';
            verticalSubFrames[3].chSubframeDirection = 'v';

            // Only 'v', 'V', 'h' and 'H' are handled. Any other value leaves the designer layout
            // in place and skips setting chPictureDirection.
            if (parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V')
            {
                ShowVerticalFrame();
            }
            else if (parent.chSubframeDirection == 'h' || parent.chSubframeDirection == 'H')
            {
                ShowHorizontalFrame();
            }

            InitFrameStruct();

            // These defaults match a click on picBackground1: frame 0 is selected and the 2-inch
            // cut is on. Forward therefore works without any click.
            bCutCheck = false;
            parent.nSelectedFrame = 0;
            parent.bFrame2inchCut = true;

            // Highlights option 0 using the same direction test as the click handlers.
            showCheckImage(0);
        }
        /// <summary>
        /// The first option is 417x353 at the left. The other three are 278x382 in one row starting
        /// at x = 750, with a step of 283 px: 750 + 278 leaves a 5 px gap before 1033.
        /// </summary>
        private void ShowVerticalFrame()
        {
            parent.chPictureDirection = verticalSubFrames[0].chPictureDirection;
            parent.nSelectedFrame = 0;

            picBackground1.Image = verticalSubFrames[0].selectedImg;
            picBackground1.Size = new Size(417, 353);
            picBackground1.Location = new Point(328, 398);

            picBackground2.Image = verticalSubFrames[1].img;
            picBackground2.Size = new Size(278, 382);
            picBackground2.Location = new Point(750, 386);


            picBackground3.Image = verticalSubFrames[2].img;
            picBackground3.Size = new Size(278, 382);
            picBackground3.Location = new Point(1033, 386);


            picBackground4.Image = verticalSubFrames[3].img;
            picBackground4.Size = new Size(278, 382);
            picBackground4.Location = new Point(1316, 386);
        }
        /// <summary>
        /// Lays out a 2x2 grid: a 353x417 first option at the upper left and three 382x278 options.
        /// These values repeat the designer's positions.
        /// </summary>
        private void ShowHorizontalFrame()
        {
            parent.chPictureDirection = horizontalSubFrames[0].chPictureDirection;
            parent.nSelectedFrame = 0;

            picBackground1.Image = horizontalSubFrames[0].selectedImg;
            picBackground1.Size = new Size(353, 417);
            picBackground1.Location = new Point(542, 206);

            picBackground2.Image = horizontalSubFrames[1].img; ;
            picBackground2.Size = new Size(382, 278);
            picBackground2.Location = new Point(1076, 300);

            picBackground3.Image = horizontalSubFrames[2].img;
            picBackground3.Size = new Size(382, 278);
            picBackground3.Location = new Point(529, 627);

            picBackground4.Image = horizontalSubFrames[3].img;
            picBackground4.Size = new Size(382, 278);
            picBackground4.Location = new Point(1076, 627);
        }
        /// <summary>
        /// The countdown starts on Shown, not Load, so it only begins once the form is visible.
        /// </summary>
        private void frmFrame_Shown(object sender, EventArgs e)
        {
            timer1.Start();
        }

        private void InitFrameStruct()
        {
            // Six slots are created but only 0 to 3 are filled; slots 4 and 5 keep default values
            // with null bitmaps.
            structFrames = new STRUCT_FRAMES[6];

            structFrames[1].nFrameID = frmMain.PHOTO_FRAMES.FRAME_6422;
            structFrames[1].nResource = Properties.Resources.fr6422v;
            structFrames[1].nResourceH = Properties.Resources.fr6422h;

            structFrames[2].nFrameID = frmMain.PHOTO_FRAMES.FRAME_6432;
            structFrames[2].nResource = Properties.Resources.fr6432v;
            structFrames[2].nResourceH = Properties.Resources.fr6432h;

            structFrames[3].nFrameID = frmMain.PHOTO_FRAMES.FRAME_6411;
            structFrames[3].nResource = Properties.Resources.fr6411v;
            structFrames[3].nResourceH = Properties.Resources.fr6411h;

            // Slot 0 holds the 6242 images, matching nSelectedFrame 0 chosen by picBackground1.
            structFrames[0].nFrameID = frmMain.PHOTO_FRAMES.FRAME_START;
            structFrames[0].nResource = Properties.Resources.fr6242v;
            structFrames[0].nResourceH = Properties.Resources.fr6242h;
        }

        /// <summary>
        /// Press gives sound and the highlighted image; release restores the image and moves the
        /// parent to STATE_FRAME_XY.
        /// </summary>
        private void btnBack_MouseDown(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            btnBack.Image = Properties.Resources.back_s;
        }

        private void btnBack_MouseUp(object sender, EventArgs e)
        {
            btnBack.Image = Properties.Resources.back;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME_XY);
        }

        private void btnForward_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            btnForward.Image = Properties.Resources.forward_s;
        }

        private void btnForward_MouseUp(object sender, MouseEventArgs e)
        {
            btnForward.Image = Properties.Resources.forward;
            // A negative selection opens a modal message asking the user to choose a frame and
            // keeps this screen.
            if (parent.nSelectedFrame < 0)
            {
                frmMessageBox box = new frmMessageBox("프레임을 선택하세요");
                box.ShowDialog();
                return;
            }

            // Any selection from 0 to 3 moves on to STATE_BACKGROUND, which reads the parent's
            // selection fields.
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_BACKGROUND);
        }

        private void btnLeft_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
        }

        /// <summary>
        /// With bCutCheck set, the window only moves while firstImageIndex is 4 or more. Otherwise
        /// it moves while it is above 0. For example, first = 2 becomes 1, 2, 3.
        /// </summary>
        private void btnLeft_MouseUp(object sender, MouseEventArgs e)
        {
            if (bCutCheck)
            {
                if (firstImageIndex < 4) return;
            }

            if (firstImageIndex >= 1 && firstImageIndex > 0)
            {
                firstImageIndex--;

                secondImageIndex = (ushort)(firstImageIndex + 1);
                thirdImageIndex = (ushort)(firstImageIndex + 2);
                UpdateFrameImage();
            }
        }

        private void btnRight_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
        }

        /// <summary>
        /// Moves the window right while thirdImageIndex is below 3, or below 5 with bCutCheck.
        /// Starting from 0, 0, 0 without bCutCheck, one press gives 1, 2, 3 and the next stops
        /// because 3 &lt; 3 fails.
        /// </summary>
        private void btnRight_MouseUp(object sender, MouseEventArgs e)
        {
            ushort maxImages;

            maxImages = bCutCheck ? (ushort)5 : (ushort)3;

            if (thirdImageIndex < maxImages)
            {
                firstImageIndex++;

                secondImageIndex = (ushort)(firstImageIndex + 1);
                thirdImageIndex = (ushort)(firstImageIndex + 2);

                UpdateFrameImage();
            }
        }

        private void UpdateFrameImage()
        {

        }

        /// <summary>
        /// Only option 0 sets bFrame2inchCut to true; the other three options set it to false.
        /// </summary>
        private void picBackground1_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            parent.nSelectedFrame = 0;
            parent.bFrame2inchCut = true;
            // Copies the picture direction of the same entry in the active set, chosen by the same
            // 'v'/'V' test used in frmFrame_Load.
            parent.chPictureDirection = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[0].chPictureDirection : horizontalSubFrames[0].chPictureDirection;
            showCheckImage(0);

        }

        /// <summary>
        /// Selects option 1 and shows its highlighted image.
        /// </summary>
        private void picBackground2_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            parent.nSelectedFrame = 1;
            parent.bFrame2inchCut = false;
            parent.chPictureDirection = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[1].chPictureDirection : horizontalSubFrames[1].chPictureDirection;

            showCheckImage(1);

        }

        /// <summary>
        /// Selects option 2 and shows its highlighted image.
        /// </summary>
        private void picBackground3_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            parent.nSelectedFrame = 2;
            parent.bFrame2inchCut = false;
            parent.chPictureDirection = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[2].chPictureDirection : horizontalSubFrames[2].chPictureDirection;

            showCheckImage(2);
        }

        /// <summary>
        /// Selects option 3 and shows its highlighted image.
        /// </summary>
        private void picBackground4_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            parent.nSelectedFrame = 3;
            parent.bFrame2inchCut = false;
            parent.chPictureDirection = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[3].chPictureDirection : horizontalSubFrames[3].chPictureDirection;

            showCheckImage(3);
        }

        /// <summary>
        /// Gives exactly one picture its selectedImg and resets the other three to img, so the
        /// previous highlight is cleared. An index above 3 returns without changing anything. The
        /// set is picked again on each line from parent.chSubframeDirection.
        /// </summary>
        private void showCheckImage(ushort index)
        {
            if (index > 3) return;
            switch (index)
            {
                case 0:
                    picBackground1.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[0].selectedImg : horizontalSubFrames[0].selectedImg; ;
                    picBackground2.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[1].img : horizontalSubFrames[1].img;
                    picBackground3.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[2].img : horizontalSubFrames[2].img;
                    picBackground4.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[3].img : horizontalSubFrames[3].img;
                    break;
                case 1:
                    picBackground1.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[0].img : horizontalSubFrames[0].img; ;
                    picBackground2.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[1].selectedImg : horizontalSubFrames[1].selectedImg;
                    picBackground3.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[2].img : horizontalSubFrames[2].img;
                    picBackground4.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[3].img : horizontalSubFrames[3].img;
                    break;
                case 2:
                    picBackground1.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[0].img : horizontalSubFrames[0].img; ;
                    picBackground2.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[1].img : horizontalSubFrames[1].img;
                    picBackground3.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[2].selectedImg : horizontalSubFrames[2].selectedImg;
                    picBackground4.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[3].img : horizontalSubFrames[3].img;
                    break;
                case 3:
                    picBackground1.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[0].img : horizontalSubFrames[0].img; ;
                    picBackground2.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[1].img : horizontalSubFrames[1].img;
                    picBackground3.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[2].img : horizontalSubFrames[2].img;
                    picBackground4.Image = parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V' ? verticalSubFrames[3].selectedImg : horizontalSubFrames[3].selectedImg;
                    break;
                default:
                    break;
            }
        }
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Decrements before formatting, so a value of 75 becomes 74 and shows "01:14". At zero the
        /// label reads "00:00", and the timer is stopped and disposed so no further tick can run.
        /// The parent then goes to STATE_WELCOME.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ushort minutes, seconds;

            leaveSeconds--;
            minutes = (ushort)(leaveSeconds / 60);
            seconds = (ushort)(leaveSeconds % 60);
            string strLeaveTime = string.Format("{0}:{1}", minutes.ToString("D2"), seconds.ToString("D2"));
            lblLeaveTimer.Text = strLeaveTime;

            if (leaveSeconds == 0)
            {
                timer1.Stop();
                timer1.Dispose();

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }
    }
}
