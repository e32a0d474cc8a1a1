/*
 * Lets the user choose which of the six shots in frmShooting.pictureList fill the slots of the
 * chosen print layout, and builds the composite print in the shared static frame Mat as they go.
 * Load looks up the layout in the embedded JSON table by the parent's frame index and orientation,
 * reads the background image, stamps the date, and crops each shot to the slot's aspect ratio into
 * parent.SubMat and the six thumbnails. A thumbnail tap fills the first free slot through AddImage
 * and ImageCompose, which paint the shot through the background's transparent pixels. A tap on the
 * preview removes the pick under it and rebuilds frame from the background.
 * parent.ArrSelectedIndex maps each slot to a shot index, with -1 meaning empty, while
 * nSelectedCount counts the picks; a one-second countdown returns to the welcome screen at zero.
 */
using BraneVia.Properties;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Point = OpenCvSharp.Point;
using Size = System.Drawing.Size;

namespace BraneVia
{
    public partial class frmSelect : Form
    {
        /// <summary>
        /// The MDI parent, set in Load. Its selection state (ArrSelectedIndex, SubMat, frame index,
        /// orientation) is read and written by every handler, so the handlers rely on Load having
        /// run first.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// Composite being built: background, then date, then every composed shot. Static, so it is
        /// shared by all instances and readable as frmSelect.frame; each rebuild replaces it with a
        /// fresh read of the background file.
        /// </summary>
        public static Mat frame = null;
        /// <summary>
        /// Copy of frame taken in Load right after the date is stamped and before any shot is
        /// composed.
        /// </summary>
        public static Mat frameOrigin = null;
        /// <summary>
        /// Slot count of the current layout from the JSON count field, e.g. 8 for the first layout
        /// and 1 for the single-slot layouts.
        /// </summary>
        ushort nPictureCount = 0;
        /// <summary>
        /// Layout table: FramesV and FramesH each hold six layouts at matching indexes. Each layout
        /// gives its slot width and height in background pixels, its slot count, the top-left x and
        /// y of each slot, and in pPosition one tap rectangle [[x1, y1], [x2, y2]] per slot in
        /// preview-box pixels. The last two layouts in each list carry px/py instead of pPosition.
        /// </summary>
        public static string strFrameInfo = @"{
            ""Theme"" : ""basic"",
            ""FramesV"" : 
            [
                {
                    ""name"" : ""fr6242v"", ""direction"" : ""v"", ""width"" : 1112, ""height"" :  680, ""count"" : 8, 
                    ""x"" : [64, 1304, 64, 1304, 64, 1304, 64, 1304], ""y"" : [48, 48, 776, 776, 1504, 1504, 2232, 2232],
                    ""pPosition"" : [
                        [[12, 9], [218, 134]], [[242, 9], [448, 134]], [[12, 144], [218, 270]], [[242, 144], [448, 270]],
                        [[12, 279], [218, 405]], [[242, 279], [448, 405]], [[12, 414], [218, 540]], [[242, 414], [448, 540]],
                    ]
                },                    
                
                {
                    ""name"" : ""fr6422v"", ""direction"" : ""v"", ""width"" : 1112, ""height"" :  1408, ""count"" : 4, 
                    ""x"" : [64, 1304, 64, 1304], ""y"" : [48, 48, 1504, 1504],
                    ""pPosition"" : [
                        [[12, 9], [222, 269]], [[237, 9], [448, 268]], [[12, 279], [222, 539]], [[237, 279], [448, 539]],                        
                    ]
                }, 
                {
                    ""name"" : ""fr6432v"", ""direction"" : ""v"", ""width"" : 1112, ""height"" :  1408, ""count"" : 4, 
                    ""x"" : [64, 1304,  64, 1304], ""y"" : [48, 776, 1504, 2232],
                    ""pPosition"" : [
                        [[12, 9], [222, 269]], [[237, 144], [448, 404]], [[12, 280], [222, 539]], [[237, 415], [448, 674]],                        
                    ]
                },
                {
                    ""name"" : ""fr6411v"", ""direction"" : ""v"", ""width"" : 2352, ""height"" :  2877, ""count"" : 1, 
                    ""x"" : [64], ""y"" : [48],
                    ""pPosition"" : [
                        [[12, 12], [448, 539]],                         
                    ]
                },  

                {
                    ""name"" : ""fr6222v"", ""direction"" : ""v"", ""width"" : 1112, ""height"" :  1408, ""count"" : 4, 
                    ""x"" : [64, 64, 1304, 1304], ""y"" : [48, 1504, 48, 1504],
                    ""px"" : [64, 64, 1304, 1304], ""py"" : [48, 1504, 48, 1504]
                }, 
                {
                    ""name"" : ""fr6232v"", ""direction"" : ""v"", ""width"" : 1112, ""height"" :  1408, ""count"" : 4, 
                    ""x"" : [64, 1304,  64, 1304], ""y"" : [48, 776, 1504, 2232],
                    ""px"" : [64, 1304,  64, 1304], ""py"" : [48, 776, 1504, 2232]
                },
            ], 
            ""FramesH"" : 
            [   
                {
                    ""name"" : ""fr6242h"", ""direction"" : ""h"", ""width"" : 680, ""height"" :  1112, ""count"" : 8, 
                    ""x"" : [48, 48, 776, 776, 1504, 1504, 2232, 2232], ""y"" : [64, 1304, 64, 1304, 64, 1304,  64,  1304],
                    ""pPosition"" : [
                        [[9, 12], [134, 218]], [[9, 242], [134, 448]], [[144, 12], [270, 218]], [[144, 242], [270, 448]],
                        [[279, 12], [405, 218]], [[279, 242], [405, 448]], [[414, 12], [540, 218]], [[414, 242], [540, 448]],
                    ]
                },            
                {
                    ""name"" : ""fr6422h"", ""direction"" : ""h"", ""width"" : 1408, ""height"" :  1112, ""count"" : 4, 
                    ""x"" : [48, 1504, 48, 1504], ""y"" : [64, 64, 1304, 1304],
                    ""pPosition"" : [
                        [[9, 12], [269, 222]], [[260, 12], [540, 222]], [[9, 237], [269, 448]], [[279, 237], [539, 448]],                        
                    ]
                }, 
                {
                    ""name"" : ""fr6432h"", ""direction"" : ""h"", ""width"" : 1408, ""height"" : 1112 , ""count"" : 4, 
                    ""x"" : [776, 2232,  48, 1504], ""y"" : [64, 64, 1304,  1304],
                    ""pPosition"" : [
                        [[145, 12], [404, 222]], [[414, 12], [675, 222]], [[9, 237], [269, 448]], [[280, 237], [539, 448]],                        
                    ]
                },
                {
                    ""name"" : ""fr6411h"", ""direction"" : ""h"", ""width"" : 2877, ""height"" :  2352, ""count"" : 1, 
                    ""x"" : [48], ""y"" : [64],
                    ""pPosition"" : [
                        [[12, 12], [539, 448]],                         
                    ]
                },
                {
                    ""name"" : ""fr6222h"", ""direction"" : ""h"", ""width"" : 1408, ""height"" :  1112, ""count"" : 4, 
                    ""x"" : [48, 1504, 48, 1504], ""y"" : [64, 64, 1304, 1304],
                    ""px"" : [48, 1504, 48, 1504], ""py"" : [64, 64, 1304, 1304]
                }, 
                {
                    ""name"" : ""fr6232h"", ""direction"" : ""h"", ""width"" : 1408, ""height"" :  1112, ""count"" : 4, 
                    ""x"" : [776, 2232,  48, 1504], ""y"" : [64, 64, 1304,  1304],
                    ""px"" : [776, 2232,  48, 1504], ""py"" : [64, 64, 1304,  1304]
                },
            ]
        }";

        /// <summary>
        /// A slot size plus one x and one y coordinate per slot.
        /// </summary>
        private struct FramePixels
        {
            public ushort width;
            public ushort height;
            public ushort[] x;
            public ushort[] y;
            /// <summary>
            /// Each array gets one entry per slot, and both sizes start at zero.
            /// </summary>
            public FramePixels(ushort count)
            {
                width = 0;
                height = 0;
                x = new ushort[count];
                y = new ushort[count];
            }
        }

        /// <summary>
        /// Picks made so far. AddImage raises it, and the delete paths reset it to zero before
        /// replaying the remaining picks.
        /// </summary>
        private int nSelectedCount;
        /// <summary>
        /// Parsed strFrameInfo, filled in Load and read by AddImage and DeleteImage.
        /// </summary>
        private JObject jObject;

        private enum FILTER
        {
            FILTER_GRAY,
            FILTER_BRIGHT,
            FILTER_DARK,
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is WS_EX_COMPOSITED, which makes Windows paint the form and its
                // children with double buffering, cutting flicker from the stacked picture boxes.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        public frmSelect()
        {
            InitializeComponent();

            // Re-parenting onto the full-screen background box lets the Transparent backgrounds
            // show that image. The box sits at 0,0, so the controls keep their positions.
            lblLeaveTimer.Parent = pictureBox8;
            picForward.Parent = pictureBox8;

            nSelectedCount = 0;
            // Countdown length in seconds, the same value ResetTimer restores and the designer's
            // 02:00 label shows.
            leaveSeconds = 120;

        }

        private void frmSelect_Load(object sender, EventArgs e)
        {
            // This cast and the JSON parse sit outside the try, so a failure in either escapes
            // Load instead of being logged.
            parent = (frmMain)MdiParent;

            jObject = JObject.Parse(strFrameInfo);
            try
            {
                int width, height;
                string strFrameName = "";
                // The same index selects the layout in FramesV or FramesH, so both lists must stay
                // in the same order.
                int idx = parent.nSelectedFrame;
                int x = 0, y = 0; int w, h;
                if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
                {
                    // Portrait preview is 460x684 at 308,147; the landscape branch swaps the size
                    // to 684x460 at 228,211. The pPosition rectangles are measured inside these
                    // boxes.
                    w = 460; h = 684; x = 308; y = 147;
                    pictureBox1.Size = new Size(w, h);
                    width = int.Parse(jObject["FramesV"][idx]["width"].ToString());
                    height = int.Parse(jObject["FramesV"][idx]["height"].ToString());
                    strFrameName = jObject["FramesV"][idx]["name"].ToString();
                    nPictureCount = ushort.Parse(jObject["FramesV"][idx]["count"].ToString());
                }
                else
                {
                    w = 684; h = 460; x = 228; y = 211;
                    pictureBox1.Size = new Size(w, h);
                    width = int.Parse(jObject["FramesH"][idx]["width"].ToString());
                    height = int.Parse(jObject["FramesH"][idx]["height"].ToString());
                    strFrameName = jObject["FramesH"][idx]["name"].ToString();
                    nPictureCount = ushort.Parse(jObject["FramesH"][idx]["count"].ToString());
                }

                // Stored upper-cased, e.g. fr6242v becomes FR6242V.
                parent.strFrameCode = strFrameName.ToUpper();

                pictureBox1.Location = new System.Drawing.Point(x, y);
                pictureBox1.Size = new System.Drawing.Size(w, h);

                // Landscape thumbnails are 300 wide with the slot's aspect ratio, in two columns
                // of three rows with 20 px gaps. For 1112x680 slots the height is 300*680/1112 =
                // 183, so the rows start at 150, 353 and 556.
                if (parent.chSubframeDirection == 'h' || parent.chSubframeDirection == 'H')
                {
                    int renderTargetWidth = 300;
                    int renderTargetHeight = renderTargetWidth * height / width;
                    
                    pictureBox2.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox3.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox4.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox5.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox6.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox7.Size = new Size(renderTargetWidth, renderTargetHeight);

                    pictureBox2.Location = new System.Drawing.Point(1000, 150);
                    pictureBox3.Location = new System.Drawing.Point(1320, 150);
                    pictureBox4.Location = new System.Drawing.Point(1000, 150 + renderTargetHeight + 20);
                    pictureBox5.Location = new System.Drawing.Point(1320, 150 + renderTargetHeight + 20);
                    pictureBox6.Location = new System.Drawing.Point(1000, 150 + renderTargetHeight*2 + 40);
                    pictureBox7.Location = new System.Drawing.Point(1320, 150 + renderTargetHeight * 2 + 40);
                }
                else if (parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V')
                {
                    // Portrait thumbnails are 300 high, in three columns of two rows. For
                    // 1112x1408 slots the width is 300*1112/1408 = 236, so the columns start at
                    // 1000, 1256 and 1512. If the subframe direction is neither letter, the
                    // designer's sizes and positions stay.
                    int renderTargetHeight = 300;
                    int renderTargetWidth = renderTargetHeight * width / height;

                    pictureBox2.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox3.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox4.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox5.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox6.Size = new Size(renderTargetWidth, renderTargetHeight);
                    pictureBox7.Size = new Size(renderTargetWidth, renderTargetHeight);

                    pictureBox2.Location = new System.Drawing.Point(1000, 140);
                    pictureBox3.Location = new System.Drawing.Point(1000 + renderTargetWidth + 20, 140);
                    pictureBox4.Location = new System.Drawing.Point(1000 + renderTargetWidth*2 + 40, 140);
                    pictureBox5.Location = new System.Drawing.Point(1000, 460);
                    pictureBox6.Location = new System.Drawing.Point(1000 + renderTargetWidth + 20, 460);
                    pictureBox7.Location = new System.Drawing.Point(1000 + renderTargetWidth*2 + 40, 460);
                }

                // Unchanged keeps the alpha channel, and getThreshImg reads every pixel as four
                // channels, so the background has to be a BGRA image.
                frame = Cv2.ImRead(parent.strBackgroundImgFile, ImreadModes.Unchanged);            
                // The date goes on before frameOrigin is cloned and before any shot, so shots
                // composed later cover it only where a slot overlaps it.
                inputDate();
                pictureBox1.Image = frame.ToBitmap();
                frameOrigin = frame.Clone();

                // Each call also caches the crop in parent.SubMat under the shot index.
                // ImageCompose reads it from there, so thumbnail taps depend on these six calls
                // having run.
                pictureBox2.Image = getSubMat(0, width, height).ToBitmap();
                pictureBox3.Image = getSubMat(1, width, height).ToBitmap();
                pictureBox4.Image = getSubMat(2, width, height).ToBitmap();
                pictureBox5.Image = getSubMat(3, width, height).ToBitmap();
                pictureBox6.Image = getSubMat(4, width, height).ToBitmap();
                pictureBox7.Image = getSubMat(5, width, height).ToBitmap();
                
            }
            catch (Exception ex)
            {
                // Errors are only logged; the form stays up with whatever was set before the
                // failure.
                Utilities.writeLog($"오류(frmSelect_Load) : {ex.Message}");
            }
        }

        private void frmSelect_Shown(object sender, EventArgs e)
        {
            // The countdown starts once the form is shown, not when it loads.
            timer1.Start();
        }

        /// <summary>
        /// Decides the text colour from the background under a date stamp. PutText's origin is the
        /// text's baseline, so the sampled 300x70 box starts 20 px left of and 50 px above it: for
        /// (860, 3630) that is columns 840 to 1140 and rows 3580 to 3650. The box must lie inside
        /// frame, or the sub-matrix call throws.
        /// </summary>
        bool IsBlack(int x, int y)
        {
            int dx = x - 20;
            int dy = y - 50;
            int width = 300;
            int height = 70;
            Mat img = frame[dy, dy + height, dx, dx + width];

            Mat gray = new Mat();
            Cv2.CvtColor(img, gray, ColorConversionCodes.BGR2GRAY);     // C3->C1
            long avg = 0;
            for (int i = 0; i < gray.Rows; i++)
            {
                for (int j = 0; j < gray.Cols; j++)
                {
                    avg += gray.At<byte>(i, j);
                }
            }
            // Integer mean of the grey values, 0 to 255; a mean of 100 or less counts as dark, so
            // the date is drawn white.
            if (avg / (gray.Rows * gray.Cols) <= 100)
                return true;
            return false;
        }

        /// <summary>
        /// Stamps today's date on frame at fixed background-pixel positions chosen by layout index
        /// and orientation. Where two stamps are drawn, the colour comes only from the first
        /// position's background.
        /// </summary>
        private void inputDate()
        {
            string strDate = Utilities.GetDate();
            byte bytRGB = 255;
            // The first layout gets two stamps, e.g. at x 860 and 2100 on row 3630 in portrait.
            if (parent.nSelectedFrame == 0)
            {
                if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
                {
                    bytRGB = (byte)(IsBlack(860, 3630) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(860, 3630), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                    Cv2.PutText(frame, strDate, new Point(2100, 3630), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
                else
                {
                    bytRGB = (byte)(IsBlack(3350, 1180) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(3350, 1180), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                    Cv2.PutText(frame, strDate, new Point(3350, 2420), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
            }
            else if (parent.nSelectedFrame == 2)
            {
                // The third layout gets one stamp, on the left in portrait; every other layout
                // gets one on the right.
                if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
                {
                    bytRGB = (byte)(IsBlack(100, 3630) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(100, 3630), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
                else
                {
                    bytRGB = (byte)(IsBlack(3350, 2420) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(3350, 2420), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
            }
            else
            {
                if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
                {
                    bytRGB = (byte)(IsBlack(2100, 3630) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(2100, 3630), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
                else
                {
                    bytRGB = (byte)(IsBlack(3350, 2420) ? 255 : 0);
                    Cv2.PutText(frame, strDate, new Point(3350, 2420), HersheyFonts.HersheyDuplex, 1.5, new Scalar(bytRGB, bytRGB, bytRGB), 5);
                }
            }
        

        }

        /// <summary>
        /// Loads shot nIndex, converts it to BGRA and crops it, centred, to the slot's width:height
        /// ratio. The crop is both returned and cached in parent.SubMat. With no picture list it
        /// returns an empty Mat and caches nothing.
        /// </summary>
        Mat getSubMat(int nIndex, int width, int height)
        {
            Mat subMat = new Mat();

            if (frmShooting.pictureList == null)
                return subMat;

            if (frmShooting.pictureList.Length < nIndex - 1)
                return subMat;

            Mat originalMat = Cv2.ImRead(frmShooting.pictureList[nIndex], ImreadModes.Unchanged);

            // Image width:Height을 찍은 이미지에 맞게 수정 
            Mat colorMat = new Mat(originalMat.Size(), MatType.CV_8UC4);
            // Four channels match the BGRA background, which the masked copy in ImageCompose
            // needs.
            Cv2.CvtColor(originalMat, colorMat, ColorConversionCodes.BGR2BGRA);          // C3 -> C4

            // 6:4  <-> 4:6
            float standard = 4.0f / 6.0f;
            // A slot taller than 4:6 keeps the shot's full height and trims the sides. For
            // 1408x1112 slots and a 1920x1280 shot, the width is 1280*1408/1112 = 1620, starting
            // at x (1920-1620)/2 = 150. Slots of 4:6 or wider keep the full width instead: for
            // 1112x680 that gives a height of 1920*680/1112 = 1174, starting at y 53.
            if ((float)height / (float)width > standard)
            {
                int subMatHeight = colorMat.Height;
                int subMatWidth = colorMat.Height * width / height;

                subMat = colorMat.SubMat(new Rect(Math.Abs(colorMat.Width - subMatWidth) / 2, 0, subMatWidth, subMatHeight));
            }
            else
            {
                int subMatWidth = colorMat.Width;
                int subMatHeight = colorMat.Width * height / width;

                subMat = colorMat.SubMat(new Rect(0, Math.Abs(colorMat.Height - subMatHeight) / 2, subMatWidth, subMatHeight));
            }
            // The slot is indexed by shot number, not by slot number.
            parent.SubMat[nIndex] = subMat;
            return subMat;
        }

        /// <summary>
        /// Records shot pictureIndex in slot subFrameIndex and paints it into frame. The number of
        /// picks is the slot count, halved when that count is above 4: 8 slots take 4 picks, while
        /// 4 slots take 4 and 1 slot takes 1.
        /// </summary>
        void AddImage(int pictureIndex, int subFrameIndex)
        {
            ushort PictureCount = (ushort)(nPictureCount > 4 ? nPictureCount / 2 : nPictureCount);
            // When every pick is already made, the count is clamped and the tap changes nothing.
            if (PictureCount <= nSelectedCount)
            {
                nSelectedCount = PictureCount;
                return;
            }

            nSelectedCount++;
            parent.ArrSelectedIndex[subFrameIndex] = pictureIndex;

            int nIdx = parent.nSelectedFrame;
            string type = (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "FramesV" : "FramesH";
            nPictureCount = ushort.Parse(jObject[type][nIdx]["count"].ToString());
            // In the eight-slot first layout each pick fills two adjacent slots. Pick 1 goes to
            // JSON slots 2 and 3, which in portrait are (64, 776) and (1304, 776): the same shot
            // side by side.
            if (nIdx == 0)
            {
                for (int i = subFrameIndex * 2; i < subFrameIndex * 2 + 2; i++)
                {
                    int x = int.Parse(jObject[type][nIdx]["x"][i].ToString());
                    int y = int.Parse(jObject[type][nIdx]["y"][i].ToString());
                    int width = int.Parse(jObject[type][nIdx]["width"].ToString());
                    int height = int.Parse(jObject[type][nIdx]["height"].ToString());

                    ImageCompose(x, y, width, height, pictureIndex);
                }
            }
            else
            {
                // Every other layout maps one pick to one slot at the same index.
                int x = int.Parse(jObject[type][nIdx]["x"][subFrameIndex].ToString());
                int y = int.Parse(jObject[type][nIdx]["y"][subFrameIndex].ToString());
                int width = int.Parse(jObject[type][nIdx]["width"].ToString());
                int height = int.Parse(jObject[type][nIdx]["height"].ToString());

                ImageCompose(x, y, width, height, pictureIndex);
            }
        }

        /// <summary>
        /// Shows frame in the preview and lets go of the bitmap shown before.
        /// </summary>
        void ShowFrame()
        {
            pictureBox1.Image?.Dispose();
            pictureBox1.Image = frame.ToBitmap();
        }

        /// <summary>
        /// Takes out the most recent pick (slot nSelectedCount - 1) and rebuilds from the
        /// background.
        /// </summary>
        void DeleteImage()
        {
            if (nSelectedCount < 1) return;
            int nCount = nSelectedCount - 1;
            parent.ArrSelectedIndex[nCount] = -1;
            nSelectedCount = 0;
            // Composing always writes into frame, so removing a shot means reloading the bare
            // background, with its date as at load, and replaying the remaining picks.
            frame = Cv2.ImRead(parent.strBackgroundImgFile, ImreadModes.Unchanged);
            inputDate();
            ShowFrame();

            // Each AddImage call raises nSelectedCount, so passing it as the slot puts replayed
            // pick i back into slot i.
            for (int i = 0; i < nCount; i++)
            {
                AddImage(parent.ArrSelectedIndex[i], nSelectedCount);
            }

        }



        void DeleteImage(int x, int y)
        {
            if (nSelectedCount < 1) return;

            int nIdx = parent.nSelectedFrame;
            string type = (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "FramesV" : "FramesH";
            int count = int.Parse(jObject[type][nIdx]["count"].ToString());
            // The cut layouts have no tap rectangles, so a tap on them takes nothing out.
            if (jObject[type][nIdx]["pPosition"] == null)
                return;

            int i;
            for (i = 0; i < count; i++)
            {
                // The rectangles are stored relative to the preview box, so its Location is added
                // before comparing. The comparisons are strict, so a tap exactly on an edge
                // misses.
                int x1 = int.Parse(jObject[type][nIdx]["pPosition"][i][0][0].ToString()); x1 += pictureBox1.Location.X;
                int y1 = int.Parse(jObject[type][nIdx]["pPosition"][i][0][1].ToString()); y1 += pictureBox1.Location.Y;
                int x2 = int.Parse(jObject[type][nIdx]["pPosition"][i][1][0].ToString()); x2 += pictureBox1.Location.X;
                int y2 = int.Parse(jObject[type][nIdx]["pPosition"][i][1][1].ToString()); y2 += pictureBox1.Location.Y;

                if (x > x1 && x < x2 && y > y1 && y < y2)
                    break;
            }

            if (i >= count)
                return;

            int n = i;
            // In the first layout two rectangles belong to one pick, so a tap in rectangle 5
            // clears pick 2.
            if (parent.nSelectedFrame == 0)
                n = i / 2;
            parent.ArrSelectedIndex[n] = -1;
            frame = Cv2.ImRead(parent.strBackgroundImgFile, ImreadModes.Unchanged);
            inputDate();
            ShowFrame();
            // Rebuild from the background with its date and every pick that is still set. Each
            // pick keeps its own slot index, so removing one leaves a gap instead of shifting the
            // picks after it.
            nSelectedCount = 0;
            for (int j = 0; j < parent.ArrSelectedIndex.Length; j++)
            {
                if (parent.ArrSelectedIndex[j] != -1)
                {
                    AddImage(parent.ArrSelectedIndex[j], j);
                }
            }
        }

        /// <summary>
        /// Builds a mask from the alpha channel. A fully opaque pixel (alpha 255) turns black and
        /// any other pixel turns white, with alpha forced to 255. The input must have four 8-bit
        /// channels.
        /// </summary>
        Mat getThreshImg(Mat input)
        {
            Mat output = new Mat();
            input.CopyTo(output);
            for (int i = 0; i < output.Rows; i++)
            {
                for (int j = 0; j < output.Cols; j++)
                {
                    Vec4b value = output.At<Vec4b>(i, j);

                    byte gray = (byte)(value.Item3 >= 255 ? 0 : 255);
                    value.Item0 = value.Item1 = value.Item2 = gray;
                    value.Item3 = 255;

                    output.Set<Vec4b>(i, j, value);
                }
            }
            return output;
        }
        /// <summary>
        /// Paints cached shot nIndex, resized to width x height, into the slot at x,y of frame.
        /// Where the background is fully opaque its pixels stay on top, and the shot shows only
        /// through transparent or part-transparent pixels. The preview is then refreshed.
        /// </summary>
        void ImageCompose(int x, int y, int width, int height, int nIndex)
        {
            try
            {
                var subMat = parent.SubMat[nIndex];
                Mat resizeMat = new Mat();
                Cv2.Resize(subMat, resizeMat, new OpenCvSharp.Size(width, height));

                // 뒷배경
                Mat currentMat = frame[y, y + height, x, x + width];
                
                // In the inverted mask, colour channels are 255 where the background is opaque.
                // The alpha plane becomes all zero, so the slot keeps the shot's alpha.
                Mat threshMat = getThreshImg(currentMat);
                Mat mat_mask = new Mat();
                Cv2.BitwiseNot(threshMat, mat_mask);

                // Copies the background's opaque pixels over the resized shot, leaving the shot
                // visible elsewhere.
                Cv2.CopyTo(currentMat, resizeMat, mat_mask);

                // The composite is written back into the same region of frame, so later calls see
                // this slot's result.
                frame[y, y + height, x, x + width] = resizeMat;

                ShowFrame();

            }
            catch (Exception ex)
            {
                Utilities.writeLog($"오류(ImageCompose) : {ex.Message}");
            }
        }
        /// <summary>
        /// Variant that keys on colour instead of alpha. Pixels of the background that are pure
        /// white (grey 255) show the shot, and all others keep the background.
        /// </summary>
        void ImageCompose3(int x, int y, int width, int height, int nIndex)
        {
            try
            {
                // dst
                var subMat = parent.SubMat[nIndex];
                Mat resizeMat = new Mat();
                Cv2.Resize(subMat, resizeMat, new OpenCvSharp.Size(width, height));
                Mat dst = resizeMat;    
                
                // src  - 뒷배경  
                Mat currentMat = frame[y, y + height, x, x + width];
                Mat  gray = new Mat();
                Cv2.CvtColor(currentMat, gray, ColorConversionCodes.BGR2GRAY);     // C3->C1
                Mat threshold = new Mat();
                // A threshold of 254 marks only grey 255 as window; a pixel at 254 already counts
                // as background.
                Cv2.Threshold(gray, threshold, 254, 255, ThresholdTypes.Binary);
                
                Mat mask = new Mat();
                Cv2.BitwiseNot(threshold, mask);

                // dst Mat에서 src Mat영역을 마스킹하고 남은 영역 binary
                Mat background = new Mat();
                // Keeps the shot only inside the white window.
                Cv2.BitwiseAnd(dst, dst, background, threshold);

                // src Mat에서 원본 영역 추출 
                Mat foreground = new Mat();
                // Keeps the background only outside the window; the OR that follows joins the two
                // parts, which do not overlap.
                Cv2.BitwiseAnd(currentMat, currentMat, foreground, mask);
                
                // 배경 이미지와 원본 이미지의 임계 값을 OR 연산하여 백그라운드 이미지를 합성
                Mat dstOr = new Mat();
                Cv2.BitwiseOr(foreground, background, dstOr);

                frame[y, y + height, x, x + width] = dstOr;

                pictureBox1.Image = frame.ToBitmap();

            }
            catch (Exception ex)
            {
                Utilities.writeLog($"오류(ImageCompose3) : {ex.Message}");
            }
        }

        /// <summary>
        /// Seconds left on the countdown. Taps on thumbnails put it back to 120.
        /// </summary>
        private ushort leaveSeconds;
        void ResetTimer() => leaveSeconds = 120;
        /// <summary>
        /// Returns the first slot still holding -1, or -1 when all are taken; for [0, -1, 2, -1] it
        /// returns 1.
        /// </summary>
        int getFreeSubframeIndex()
        {
            for (int nIdx = 0; nIdx < parent.ArrSelectedIndex.Length; nIdx++)
            {
                if (parent.ArrSelectedIndex[nIdx] == -1)
                    return nIdx;
            }
            return -1;
        }
        private void pictureBox_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();
            ResetTimer();

            int subFrameIdx = getFreeSubframeIndex();
            if (subFrameIdx < 0) return;

            int pictureIndex;
            // Thumbnails 2 to 7 map to shots 0 to 5, the same order in which Load filled them.
            switch (((PictureBox)sender).Name)
            {
                case "pictureBox2":
                    pictureIndex = 0;
                    break;
                case "pictureBox3":
                    pictureIndex = 1;
                    break;
                case "pictureBox4":
                    pictureIndex = 2;
                    break;
                case "pictureBox5":
                    pictureIndex = 3;
                    break;
                case "pictureBox6":
                    pictureIndex = 4;
                    break;
                case "pictureBox7":
                    pictureIndex = 5;
                    break;
                default:
                    return;
            }
            AddImage(pictureIndex, subFrameIdx);
        }

        private void picForward_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            picForward.Image = Resources.forward_s;
        }

        private void picForward_MouseUp(object sender, MouseEventArgs e)
        {
            picForward.Image = Resources.forward;
            // Moves on only when the pick count equals nPictureCount, halved when that exceeds
            // parent.ShootingCount. With 8 slots and a ShootingCount of 6 that means 4 picks;
            // otherwise the release does nothing.
            if (nSelectedCount != (nPictureCount > parent.ShootingCount ? nPictureCount / 2 : nPictureCount))  return;
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FILTER);
        }

        /// <summary>
        /// Clears every slot and the pick count, then reloads the background and re-stamps the
        /// date.
        /// </summary>
        private async void picSelectCancel_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();
            nSelectedCount = 0;
            for (int i = 0; i < parent.ArrSelectedIndex.Length; i++)
            {
                parent.ArrSelectedIndex[i] = -1;
            }
            // The file is read on a worker; the frame and the preview change on the UI thread.
            frame = await Task.Run(() => Cv2.ImRead(parent.strBackgroundImgFile, ImreadModes.Unchanged));
            inputDate();
            ShowFrame();
        }
        
        private void pictureBox8_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Decrements before showing the time, so the first tick shows 01:59; 75 seconds shows
            // as 01:15.
            leaveSeconds--;
            ushort min = (ushort)(leaveSeconds / 60);
            ushort sec = (ushort)(leaveSeconds % 60);

            string strLeavetimer = $"{min.ToString("D2")}:{sec.ToString("D2")}";
            lblLeaveTimer.Text = strLeavetimer;

            // At zero the timer is stopped and disposed and the parent switches to the welcome
            // screen.
            if (leaveSeconds == 0)
            {
                timer1.Stop();
                timer1.Dispose();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Cursor.Position is in screen coordinates, while DeleteImage adds
            // pictureBox1.Location, which is relative to the form. Taps therefore line up only
            // when the form's client area starts at the screen's top-left.
            DeleteImage(Cursor.Position.X, Cursor.Position.Y);
        }
    }
}
