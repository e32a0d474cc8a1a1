/*
 * Lets the user pick one of six looks for a composed photo frame before printing, under a
 * two-minute countdown. On load it clones frmSelect.frame six times, one copy per look, and lays
 * out the previews for a vertical or horizontal frame. Once the form is shown, a background task
 * runs each filter over the chosen shots, blends them into that look's copy through the frame's
 * transparent areas and refreshes its preview. Preview clicks are ignored until that task
 * finishes, and either the forward button or the countdown reaching zero hands the picked copy
 * back through frmSelect.frame and moves the parent to the print state.
 */
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneVia.Properties;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;


namespace BraneVia
{
    public partial class frmFilter : Form
    {
        /// <summary>
        /// The MDI parent; it supplies the chosen frame index, picture direction, shot count, shot
        /// images, click sound and navigation.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// Frame layout parsed from frmSelect.strFrameInfo; AddImage reads slot positions and size
        /// from it.
        /// </summary>
        private JObject jObject;
        /// <summary>
        /// Seconds left on the countdown; it starts at 120, and reaching 0 forces the move to
        /// print.
        /// </summary>
        private UInt16 leaveSeconds;
        private Filter filter;
        /// <summary>
        /// Number of slots filled for the current filter; each Make method resets it to 0, and
        /// AddImage advances and caps it.
        /// </summary>
        private UInt16 nSubFrameSeq;
        /// <summary>
        /// Slot count of the chosen frame, taken from its JSON count; more slots than shots makes
        /// each shot fill two slots.
        /// </summary>
        private UInt16 nPictureCount;
        /// <summary>
        /// Filtered shots for the filter being built, indexed by loop position; each Make method
        /// overwrites them.
        /// </summary>
        private Mat[] matFiltered;
        /// <summary>
        /// Amount passed to the brighten and darken filters.
        /// </summary>
        private byte byteBrightValue;
        /// <summary>
        /// One full frame image per look: 0 original, 1 gray, 2 brighter, 3 darker, 4 sharp, 5
        /// blur. Nothing is ever composed into index 0.
        /// </summary>
        private Mat[] matFrame;
        /// <summary>
        /// Index into matFrame of the picked look; it stays 0 until a preview is clicked.
        /// </summary>
        private int nSelectedFilterIndex;
        /// <summary>
        /// Set at the end of the filter task, and checked by every preview click handler.
        /// </summary>
        private bool bCompletedFlag;

        public frmFilter()
        {
            InitializeComponent();
            // The label and button take the background picture as parent so their transparent back
            // color shows that image rather than the form.
            this.lblLeaveTimer.Parent = this.picBackground1;
            this.btnForward.Parent = this.picBackground1;
            bCompletedFlag = false;
        }

        private void frmFilter_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;
            // frmSelect must have set strFrameInfo and frame before this form loads.
            jObject = JObject.Parse(frmSelect.strFrameInfo);
            leaveSeconds = 120;
            nSubFrameSeq = 0;
            byteBrightValue = 0;
            nSelectedFilterIndex = 0;
            
            // Six separate copies, so each filter writes its slots into its own frame without
            // touching the others.
            matFrame = new Mat[6];
            matFrame[0] = frmSelect.frame.Clone();
            matFrame[1] = frmSelect.frame.Clone();
            matFrame[2] = frmSelect.frame.Clone();
            matFrame[3] = frmSelect.frame.Clone();
            matFrame[4] = frmSelect.frame.Clone();
            matFrame[5] = frmSelect.frame.Clone();
            // picOrigin holds this same Bitmap object, not a copy.
            picSelectedPicture.Image = matFrame[nSelectedFilterIndex].ToBitmap();
            picOrigin.Image = picSelectedPicture.Image;

            matFiltered = new Mat[4];
            filter = new Filter();
            // A direction of 'v' or 'V' selects the portrait layout and the FramesV list; any
            // other value selects landscape and FramesH.
            int nFrameSeq = parent.nSelectedFrame;
            if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                this.picSelectedPicture.Size = new Size(440, 750);
                this.picSelectedPicture.Location = new Point(330, 155);
                this.picOrigin.Size = new Size(140, 210);
                this.picOrigin.Location = new Point(1039, 263);
                this.picBlackAndWhite.Size = new Size(140, 210);
                this.picBlackAndWhite.Location = new Point(1237, 263);
                this.picBrighter.Size = new Size(140, 210);
                this.picBrighter.Location = new Point(1437, 263);
                this.picDarker.Size = new Size(140, 210);
                this.picDarker.Location = new Point(1039, 566);
                this.picBlur.Size = new Size(140, 210);
                this.picBlur.Location = new Point(1237, 566);
                this.picBlur2.Size = new Size(140, 210);
                this.picBlur2.Location = new Point(1437, 566);

                int imgWidth = int.Parse(jObject["FramesV"][nFrameSeq]["width"].ToString());
                int imgHeight = int.Parse(jObject["FramesV"][nFrameSeq]["height"].ToString());
                string frameName = jObject["FramesV"][nFrameSeq]["name"].ToString();
                // This count is the cap AddImage uses for the first shot of the first filter.
                nPictureCount = ushort.Parse(jObject["FramesV"][nFrameSeq]["count"].ToString());

            }
            else
            {
                // These are the Designer's own sizes and positions, so landscape restores the
                // defaults.
                this.picSelectedPicture.Size = new Size(660, 440);
                this.picSelectedPicture.Location = new Point(243, 361);
                this.picOrigin.Size = new Size(180, 120);
                this.picOrigin.Location = new Point(1021, 361);
                this.picBlackAndWhite.Size = new Size(180, 120);
                this.picBlackAndWhite.Location = new Point(1212, 361);
                this.picBrighter.Size = new Size(180, 120);
                this.picBrighter.Location = new Point(1403, 361);
                this.picDarker.Size = new Size(180, 120);
                this.picDarker.Location = new Point(1021, 667);
                this.picBlur.Size = new Size(180, 120);
                this.picBlur.Location = new Point(1212, 667);
                this.picBlur2.Size = new Size(180, 120);
                this.picBlur2.Location = new Point(1403, 667);

                int imgWidth = int.Parse(jObject["FramesH"][nFrameSeq]["width"].ToString());
                int imgHeight = int.Parse(jObject["FramesH"][nFrameSeq]["height"].ToString());
                string frameName = jObject["FramesH"][nFrameSeq]["name"].ToString();
                nPictureCount = ushort.Parse(jObject["FramesH"][nFrameSeq]["count"].ToString());
            }
        }

        private void frmFilter_Shown(object sender, EventArgs e)
        {
            // The timer starts first; MakeFilterImage returns at its await, so the countdown runs
            // while the filters are built.
            timer1.Start();
            MakeFilterImage();
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            // The button is enabled only after all five filter passes have run.
            parent.PlayClickSound();
            // Passes the Mat itself, not a clone, through the static field frmSelect exposes.
            frmSelect.frame = matFrame[nSelectedFilterIndex];
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT);
        }

        private void picOrigin_Click(object sender, EventArgs e)
        {
            // While the filters run the thumbnails keep being replaced, so clicks are ignored
            // until then.
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            // The main view shows the very Bitmap the thumbnail holds.
            picSelectedPicture.Image = picOrigin.Image;
            ChangeFilterButton(0);
        }

        private void picBlackAndWhite_Click(object sender, EventArgs e)
        {
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            picSelectedPicture.Image = picBlackAndWhite.Image;
            ChangeFilterButton(1);
        }

        private void picBrighter_Click(object sender, EventArgs e)
        {
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            picSelectedPicture.Image = picBrighter.Image;
            ChangeFilterButton(2);
        }

        private void picDarker_Click(object sender, EventArgs e)
        {
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            picSelectedPicture.Image = picDarker.Image;
            ChangeFilterButton(3);
        }

        /// <summary>
        /// picBlur holds the sharpened look (index 4); the picBtnSharp label is wired here too.
        /// </summary>
        private void picBlur_Click(object sender, EventArgs e)
        {
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            picSelectedPicture.Image = picBlur.Image;
            ChangeFilterButton(4);
        }

        /// <summary>
        /// picBlur2 holds the blurred look (index 5); the picBtnBlur label is wired here too.
        /// </summary>
        private void picBlur2_Click(object sender, EventArgs e)
        {
            if (!bCompletedFlag)
                return;
            parent.PlayClickSound();
            picSelectedPicture.Image = picBlur2.Image;
            ChangeFilterButton(5);
        }

        /// <summary>
        /// Records the pick and redraws the six labels: all are reset to their plain images, then
        /// the picked one gets its _s image. An index outside 0 to 5 leaves all of them plain.
        /// </summary>
        private void ChangeFilterButton(int nButtonIndex)
        {
            nSelectedFilterIndex = nButtonIndex;
            picBtnOrigin.Image = Resources.origin;
            picBtnBlackAndWhite.Image = Resources.black;
            picBtnBrighter.Image = Resources.bright;
            picBtnDarker.Image = Resources.dark;
            picBtnSharp.Image = Resources.sharp;
            picBtnBlur.Image = Resources.blur;
            switch (nButtonIndex)
            {
                case 0:
                    picBtnOrigin.Image = Resources.origin_s;
                    break;
                case 1:
                    picBtnBlackAndWhite.Image = Resources.black_s;
                    break;
                case 2:
                    picBtnBrighter.Image = Resources.bright_s;
                    break;
                case 3:
                    picBtnDarker.Image = Resources.dark_s;
                    break;
                case 4:
                    picBtnSharp.Image = Resources.sharp_s;
                    break;
                case 5:
                    picBtnBlur.Image = Resources.blur_s;
                    break;
            }
        }

        /// <summary>
        /// Runs the five passes one after another on one pool thread, so they never use
        /// nSubFrameSeq or matFiltered at the same time; the code after the await resumes on the UI
        /// thread.
        /// </summary>
        private async void MakeFilterImage()
        {
            await Task.Run(() =>
            {
                MakeBlackAndWhiteImage();
                MakeBrighterImage();
                MakeDarkerImage();
                MakeSharpImage();
                MakeBlurImage();
                // Set inside the task after the last pass, so clicks are accepted only once every
                // preview has been built.
                bCompletedFlag = true;
            });

            btnForward.Enabled = true;
        }

        /// <summary>
        /// Gray look: filters each chosen shot and composes it into matFrame[1]. Frame 3 takes one
        /// shot and any other frame takes four; ArrSelectedIndex maps the loop position to a shot
        /// in SubMat.
        /// </summary>
        private void MakeBlackAndWhiteImage()
        {
            nSubFrameSeq = 0;
            int nLoopCount = (parent.nSelectedFrame == 3) ? 1 : 4;
            for (int i = 0; i < nLoopCount; i++)
            {
                matFiltered[i] = filter.getGrayImage(parent.SubMat[parent.ArrSelectedIndex[i]]);
                // nSubFrameSeq is passed before AddImage advances it, so shot i goes to slot i
                // until the cap is reached.
                AddImage(i, nSubFrameSeq, picBlackAndWhite, 1);
            }
        }

        private void MakeBrighterImage()
        {
            nSubFrameSeq = 0;
            // Brighter and darker both pass 20; the direction comes from which Filter method is
            // called.
            byteBrightValue = 20;
            int nLoopCount = (parent.nSelectedFrame == 3) ? 1 : 4;
            for (int i = 0; i < nLoopCount; i++)
            {
                matFiltered[i] = filter.getBrightImage(parent.SubMat[parent.ArrSelectedIndex[i]], byteBrightValue);
                AddImage(i, nSubFrameSeq, picBrighter, 2);
            }
        }

        private void MakeDarkerImage()
        {
            nSubFrameSeq = 0;
            byteBrightValue = 20;
            int nLoopCount = (parent.nSelectedFrame == 3) ? 1 : 4;
            for (int i = 0; i < nLoopCount; i++)
            {
                matFiltered[i] = filter.getDarkImage(parent.SubMat[parent.ArrSelectedIndex[i]], byteBrightValue);
                AddImage(i, nSubFrameSeq, picDarker, 3);
            }
        }

        private void MakeSharpImage()
        {
            nSubFrameSeq = 0;
            int nLoopCount = (parent.nSelectedFrame == 3) ? 1 : 4;
            for (int i = 0; i < nLoopCount; i++)
            {
                matFiltered[i] = filter.getSharpImage(parent.SubMat[parent.ArrSelectedIndex[i]]);
                // The sharp look goes to picBlur and matFrame[4]; the blur pass below goes to
                // picBlur2 and matFrame[5].
                AddImage(i, nSubFrameSeq, picBlur, 4);
            }
        }

        private void MakeBlurImage()
        {
            nSubFrameSeq = 0;
            int nLoopCount = (parent.nSelectedFrame == 3) ? 1 : 4;
            for (int i = 0; i < nLoopCount; i++)
            {
                matFiltered[i] = filter.getBlurImage(parent.SubMat[parent.ArrSelectedIndex[i]]);
                AddImage(i, nSubFrameSeq, picBlur2, 5);
            }
        }

        /// <summary>
        /// Fires every 1000 ms as set in the Designer. Starting from 120, the first tick gives 119,
        /// shown as 01:59; at 0 the label shows 00:00 and the form moves on.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            leaveSeconds--;
            UInt16 nMin = (UInt16)(leaveSeconds / 60);
            UInt16 nSec = (UInt16)(leaveSeconds % 60);
            string strLeave = string.Format("{0}:{1}", nMin.ToString("D2"), nSec.ToString("D2"));
            lblLeaveTimer.Text = strLeave;

            if (leaveSeconds == 0)
            {
                // Stopping here means no later tick decrements leaveSeconds past zero, where the
                // UInt16 would wrap to 65535.
                timer1.Stop();
                timer1.Dispose();
                // Same hand-off as the forward button, using whichever look is picked at that
                // moment, whether or not the filter task has finished.
                frmSelect.frame = matFrame[nSelectedFilterIndex];
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT);

            }
        }

        /// <summary>
        /// Places one filtered shot into its slot or slots of the frame for nFilterIndex. The slot
        /// count is the frame count, halved when it is over 4: 8 gives 4, 4 gives 4, 1 gives 1.
        /// Once nSubFrameSeq reaches that count, further shots are dropped.
        /// </summary>
        private void AddImage(int nIndex, int selectedSeq, PictureBox pictureBox, int nFilterIndex)
        {
            UInt16 nActualFrameCount = (UInt16)((nPictureCount > 4) ? nPictureCount / 2 : nPictureCount);
            if (nActualFrameCount <= nSubFrameSeq)
            {
                nSubFrameSeq = nActualFrameCount;
                return;
            }
            nSubFrameSeq++;

            int nFrameSeq = parent.nSelectedFrame;
            int x, y, width, height;
            string type = (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "FramesV" : "FramesH";
            // Reloads the count from the same JSON entry Load read, for the current direction.
            nPictureCount = ushort.Parse(jObject[type][nFrameSeq]["count"].ToString());

            // With more slots than shots, each shot fills a pair. Example: count 8, ShootingCount
            // 4 and selectedSeq 1 fill slots 2 and 3.
            if((nPictureCount > parent.ShootingCount))
            {
                for (int i = selectedSeq * 2; i < (selectedSeq*2+2); i++)
                {
                    x = int.Parse(jObject[type][nFrameSeq]["x"][i].ToString());
                    y = int.Parse(jObject[type][nFrameSeq]["y"][i].ToString());
                    width = int.Parse(jObject[type][nFrameSeq]["width"].ToString());
                    height = int.Parse(jObject[type][nFrameSeq]["height"].ToString());
                    ImageCompose(x, y, width, height, nIndex, pictureBox, nFilterIndex);
                }
            }
            else
            {
                // Otherwise there is one slot per shot, at position selectedSeq; every slot uses
                // the frame's single width and height.
                int i = selectedSeq;
                x = int.Parse(jObject[type][nFrameSeq]["x"][i].ToString());
                y = int.Parse(jObject[type][nFrameSeq]["y"][i].ToString());
                width = int.Parse(jObject[type][nFrameSeq]["width"].ToString());
                height = int.Parse(jObject[type][nFrameSeq]["height"].ToString());
                ImageCompose(x, y, width, height, nIndex, pictureBox, nFilterIndex);
            }
        }

        /// <summary>
        /// Blends the resized filtered shot into the frame so the photo shows where the frame art
        /// is transparent and the art stays everywhere else. Any exception is logged and that slot
        /// is left as it was.
        /// </summary>
        private void ImageCompose(int x, int y, int width, int height, int nIndex, PictureBox pictureBox, int nFilterIndex)
        {
            try
            {
                Mat originImage = matFiltered[nIndex];
                using Mat NewImage = new Mat();
                // Stretches the shot to the exact slot size; its aspect ratio is not kept.
                Cv2.Resize(originImage, NewImage, new OpenCvSharp.Size(width, height));

                Mat imageROI = NewImage;
                using Mat imgFrameROI = frmSelect.frameOrigin[new Range(y, y + height), new Range(x, x + width)];
                using Mat imageThresh = getThreshImg(imgFrameROI);
                using Mat imgToGray = new Mat();
                // imageThresh holds only 0 or 255 in each channel, so the gray values are 0 or 255
                // and the threshold at 125 just yields a one-channel mask.
                Cv2.CvtColor(imageThresh, imgToGray, ColorConversionCodes.BGR2GRAY);

                using Mat maskThreshold = new Mat();
                // maskThreshold is 255 where the frame is transparent, and maskInvert is 255 where
                // it is opaque.
                Cv2.Threshold(imgToGray, maskThreshold, 125, 255, ThresholdTypes.Binary);
                using Mat maskInvert = new Mat();
                Cv2.BitwiseNot(maskThreshold, maskInvert);
                using Mat img1Bg = new Mat();
                // The photo is kept only in the transparent holes and the frame art only outside
                // them; each pixel is nonzero in at most one of the two, so OR-ing them gives the
                // composite.
                Cv2.BitwiseAnd(imageROI, imageROI, img1Bg, maskThreshold);
                using Mat img2Fg = new Mat();
                Cv2.BitwiseAnd(imgFrameROI, imgFrameROI, img2Fg, maskInvert);
                using Mat dst = new Mat();
                Cv2.BitwiseOr(img2Fg, img1Bg, dst);
                // Writes the slot into this look's copy of the frame, at the same rectangle that
                // was cut from frameOrigin.
                matFrame[nFilterIndex][new Range(y, y + height), new Range(x, x + width)] = dst;
                // This runs on the filter task, so the preview is set on the UI thread, and the
                // one it replaces is let go.
                Bitmap preview = matFrame[nFilterIndex].ToBitmap();
                pictureBox.Invoke(new MethodInvoker(delegate ()
                {
                    Image shown = pictureBox.Image;
                    pictureBox.Image = preview;
                    shown?.Dispose();
                }));
            }
            catch (Exception ex)
            {
                Utilities.writeLog(string.Format("오류(frmFilter.ImageCompose) : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Makes an opaque black-and-white copy of a four-channel image: white where the fourth
        /// byte is 0, black elsewhere. Example: (10,20,30,0) becomes (255,255,255,255) and
        /// (10,20,30,200) becomes (0,0,0,255). It visits every pixel with At and Set, so the cost
        /// grows with slot area.
        /// </summary>
        private Mat getThreshImg(Mat input)
        {
            byte byteColorCode;
            Mat newImage = new Mat();
            input.CopyTo(newImage);
            for (int i = 0; i < newImage.Rows; i++)
            {
                for (int j = 0; j < newImage.Cols; j++)
                {
                    Vec4b pixelValue = newImage.At<Vec4b>(i, j);
                    byteColorCode = (pixelValue.Item3 == 0) ? (byte)255 : (byte)0;
                    pixelValue.Item0 = byteColorCode; //Blue
                    pixelValue.Item1 = byteColorCode; //Green
                    pixelValue.Item2 = byteColorCode; //Red
                    pixelValue.Item3 = 255;
                    newImage.Set(i, j, pixelValue);
                }
            }
            // The caller owns the returned Mat; ImageCompose disposes it through using.
            return newImage;
        }

    }
}
