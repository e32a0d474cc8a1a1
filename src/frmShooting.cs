/*
 * Runs a timed photo session inside the frmMain MDI window: a two-second prepare overlay, then a
 * per-second countdown image that fires a camera shot, repeated until parent.ShootingCount
 * pictures are taken. Commands reach the camera through ActionSource. When downloadProgressBar1
 * reports received data, the handler finds the downloaded JPG, mirrors it into ./pictures,
 * optionally overlays a model image with OpenCV, records its path in the static pictureList and
 * shows it in a thumbnail slot. The timer handlers and the download handler share pictureCounter,
 * bWaiting, bTakePictureEventCompleted and bIsAllDone, which decide whether a tick counts down,
 * waits, retries or ends the session.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace BraneVia
{
    public partial class frmShooting : Form, IObserver
    {
        /// <summary>
        /// These values go to the camera layer cast to IntPtr, as event parameters in CameraInit
        /// and as command arguments there and in timerOfEventWait_Elapsed.
        /// </summary>
        private const uint PropIdTv = 0x406;
        private const uint PropIdImageQuality = 0x100;
        private const uint ImageQualitySetting = 0x0F13FF0F;
        private const int EvfAfModeSetting = 2;

        private frmMain parent = null;
        private System.Windows.Forms.Timer timer = null;
        private System.Windows.Forms.Timer timerOfEventWait = null;
        private System.Windows.Forms.Timer timerOfPrepare = null;
        /// <summary>
        /// Ticks elapsed in the current countdown; timer_Elapsed resets it to 0 when it fires a
        /// shot.
        /// </summary>
        private ushort timeCounter = 0;
        /// <summary>
        /// Shots fired so far in this session. timer_Elapsed increments it before each shot, so
        /// when the download arrives it is the 1-based number of that picture. It returns to 0
        /// after the last one.
        /// </summary>
        private uint pictureCounter = 0;
        /// <summary>
        /// Static, so it is shared by every instance of this form; Deactivate and the last-picture
        /// path release it if set.
        /// </summary>
        public static Mat imgFrame = null;
        private JObject jObject;
        private CameraController _controller = null;
        private ActionSource _actionSource = null;
        private List<IObserver> _observerList = new List<IObserver>();

        /// <summary>
        /// Static list of saved picture paths, one per shot, sized to parent.ShootingCount in Load
        /// and filled by MoveFile at the shot's index.
        /// </summary>
        public static string[] pictureList = null;

        /// <summary>
        /// Eleven countdown images; index k holds resource time(10-k). Starting at index 10 -
        /// nShootingTime therefore shows time{nShootingTime} first and ends on time0 at index 10.
        /// </summary>
        private Bitmap[] Thumbnail_Count = new Bitmap[] {
            Properties.Resources.time10, Properties.Resources.time9, Properties.Resources.time8, Properties.Resources.time7,
            Properties.Resources.time6, Properties.Resources.time5, Properties.Resources.time4, Properties.Resources.time3,
            Properties.Resources.time2, Properties.Resources.time1, Properties.Resources.time0 };
        /// <summary>
        /// Static sizes and locations of the six thumbnail slots, captured in Load; picTimer is
        /// moved onto the next slot's location after each picture.
        /// </summary>
        private static Size[] Thumbnail_Size = null;
        private static Point[] Thumbnail_Location = null;
        /// <summary>
        /// Cleared when a shot is fired and set when its data arrives; timerOfEventWait_Elapsed
        /// retries the shot while it is still false.
        /// </summary>
        private bool bTakePictureEventCompleted = false;
        /// <summary>
        /// Once set, the next timer tick leaves this form for the select state.
        /// </summary>
        private bool bIsAllDone = false;
        /// <summary>
        /// True from firing a shot until its download is handled; while true, timer ticks only
        /// restart the timer, pausing the countdown.
        /// </summary>
        private bool bWaiting = false;
        private int nShootingTime = 0;
        private string[] modelList = null;
        /// <summary>
        /// -1 until ShowRandomModel or ShowModel picks a model; MoveFile uses it to choose the
        /// overlay for the picture just taken.
        /// </summary>
        private int nSelectedModel = 0;
        /// <summary>
        /// Static live-view size set in Load and returned by getEvfPictureSize; it stays 0×0 until
        /// a Load has run.
        /// </summary>
        private static int evfPictureWidth = 0;
        private static int evfPictureHeight = 0;
        /// <summary>
        /// Only toggled by btnVideoRecord_Click in this file.
        /// </summary>
        private bool bIsBurstModeEnabled = false;

        private delegate void TimerEventFiredDelegate();

        public frmShooting(ref CameraController controller, ref ActionSource actionSource)
        {
            InitializeComponent();

            // The download progress bar raises this when camera data arrives, which drives the
            // rest of the per-shot processing.
            this.downloadProgressBar1.OnCameraDataReceive += new EventHandler(TakePictureEventHandler);

            _controller = controller;
            _actionSource = actionSource;
            // With its transparent BackColor, picModel now draws over the live view and is
            // positioned relative to evfPictureBox1, which is why Load places it at (0,0).
            picModel.Parent = evfPictureBox1;

            timer = new System.Windows.Forms.Timer();
            timerOfEventWait = new System.Windows.Forms.Timer();
            timerOfPrepare = new System.Windows.Forms.Timer();
        }

        /// <summary>
        /// Sizes all six thumbnail boxes to the selected frame's aspect ratio, fixing one side at
        /// 300. For a 1500×1000 frame, subframe direction 'h' gives 300×200 and 'v' gives 450×300.
        /// Any other direction leaves the sizes unchanged, and a zero width or height throws
        /// DivideByZeroException.
        /// </summary>
        private void setPictureBoxSize()
        {
            int i_figureWidth;
            int i_figureHeight;

            int frameIndex = parent.nSelectedFrame;
            JObject jSum = JObject.Parse(frmSelect.strFrameInfo);

            if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                i_figureWidth = int.Parse(jSum["FramesV"][frameIndex]["width"].ToString());
                i_figureHeight = int.Parse(jSum["FramesV"][frameIndex]["height"].ToString());
                string strName = jSum["FramesV"][frameIndex]["name"].ToString();
            }
            else
            {  // 'h', 'H'
                i_figureWidth = int.Parse(jSum["FramesH"][frameIndex]["width"].ToString());
                i_figureHeight = int.Parse(jSum["FramesH"][frameIndex]["height"].ToString());
                string strName = jSum["FramesH"][frameIndex]["name"].ToString();
            }

            if (parent.chSubframeDirection == 'h' || parent.chSubframeDirection == 'H')
            {
                int ChildWidth = 300;
                int ChildHeight = ChildWidth * i_figureHeight / i_figureWidth;

                pictureBox1.Size = new Size(ChildWidth, ChildHeight);
                pictureBox2.Size = new Size(ChildWidth, ChildHeight);
                pictureBox3.Size = new Size(ChildWidth, ChildHeight);
                pictureBox4.Size = new Size(ChildWidth, ChildHeight);
                pictureBox5.Size = new Size(ChildWidth, ChildHeight);
                pictureBox6.Size = new Size(ChildWidth, ChildHeight);
            }
            else if (parent.chSubframeDirection == 'v' || parent.chSubframeDirection == 'V')
            {
                int ChildHeight = 300;
                int ChildWidth = ChildHeight * i_figureWidth / i_figureHeight;

                pictureBox1.Size = new Size(ChildWidth, ChildHeight);
                pictureBox2.Size = new Size(ChildWidth, ChildHeight);
                pictureBox3.Size = new Size(ChildWidth, ChildHeight);
                pictureBox4.Size = new Size(ChildWidth, ChildHeight);
                pictureBox5.Size = new Size(ChildWidth, ChildHeight);
                pictureBox6.Size = new Size(ChildWidth, ChildHeight);
            }
        }

        private void frmShooting_Load(object sender, EventArgs e)
        {
            // The form must be shown as an MDI child of frmMain; every later use of parent assumes
            // this cast succeeded.
            parent = (frmMain)this.MdiParent;
            imgFrame = null;
            nSelectedModel = -1;

            string[] fileInfos = parent.strBackgroundImgFile.Split(Path.DirectorySeparatorChar);

            // Background image files whose name begins with "TD" turn on model overlay mode: a
            // model is shown over the live view and composited into each saved picture.
            // Substring(0, 2) needs the file name to be at least two characters long.
            if (fileInfos[fileInfos.Length - 1].Substring(0, 2) == "TD")
            {
                // Model files are taken in the order Directory.GetFiles returns them, and
                // getSelectedModel picks by index; with fewer than three files the last one stands
                // in for the missing ones.
                modelList = Directory.GetFiles(@"./Models");
                if (modelList.Length < 1)
                {
                    picModel.Visible = false;
                }
                else
                {
                    ShowRandomModel();
                    picModel.Visible = true;
                }
            }
            else
            {
                picModel.Visible = false;
            }

            // Captured from the designer layout; setPictureBoxSize is not called before this
            // point.
            Thumbnail_Size = new Size[] { pictureBox1.Size, pictureBox2.Size, pictureBox3.Size, pictureBox4.Size, pictureBox5.Size, pictureBox6.Size };
            Thumbnail_Location = new Point[] { pictureBox1.Location, pictureBox2.Location, pictureBox3.Location, pictureBox4.Location, pictureBox5.Location, pictureBox6.Location };

            // int.Parse throws if the SHOOTING_TIME setting is missing or not a number.
            nShootingTime = int.Parse(ConfigurationManager.AppSettings["SHOOTING_TIME"]);
            // The value is clamped to 0..10 because Thumbnail_Count has eleven entries. A larger
            // value would make the start index negative, and any value outside this range would
            // index past the array.
            nShootingTime = nShootingTime < 0 ? 0 : nShootingTime;
            nShootingTime = nShootingTime > 10 ? 10 : nShootingTime;

            // read framing information
            jObject = JObject.Parse(frmSelect.strFrameInfo);

            timer.Interval = 1000; // In milliseconds
            timer.Tick += new EventHandler(timer_Elapsed);

            timerOfEventWait.Interval = 5 * 1000; // Making it 5 sec
            timerOfEventWait.Tick += new EventHandler(timerOfEventWait_Elapsed);

            timerOfPrepare.Interval = 2 * 1000; // Making it 2 sec
            timerOfPrepare.Tick += new EventHandler(timerOfPrepare_Elapsed);

            int i_figureWidth;
            int i_figureHeight;

            int frameIndex = parent.nSelectedFrame;

            // Registers the observers and sets up the camera before START_EVF is fired below.
            CameraInit();

            if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                i_figureWidth = int.Parse(jObject["FramesV"][frameIndex]["width"].ToString());
                i_figureHeight = int.Parse(jObject["FramesV"][frameIndex]["height"].ToString());
            }
            else
            {  // H
                i_figureWidth = int.Parse(jObject["FramesH"][frameIndex]["width"].ToString());
                i_figureHeight = int.Parse(jObject["FramesH"][frameIndex]["height"].ToString());
            }

            // Frames wider than 3:2 get a fixed width of 1419, and the rest a fixed height of 945.
            // For example, 16×9 gives 0.5625 < 0.667, so the size is 1419×798 (1419*9/16
            // truncated). A 6×4 frame is not below 4/6, so it becomes 1417×945.
            if ((float)i_figureHeight / (float)i_figureWidth < 4 / 6.0f)
            {
                evfPictureBox1.Width = 1419;
                evfPictureBox1.Height = evfPictureBox1.Width * i_figureHeight / i_figureWidth;
            }
            else
            {
                evfPictureBox1.Height = 945;
                evfPictureBox1.Width = evfPictureBox1.Height * i_figureWidth / i_figureHeight;
            }
            evfPictureWidth = evfPictureBox1.Width;
            evfPictureHeight = evfPictureBox1.Height;

            // Centres the live view in a 1528×1016 area offset by (53, 36). For 1419×798 this
            // gives x = 54 + 53 = 107 and y = 109 + 36 = 145.
            int x = (1528 - evfPictureBox1.Width) / 2 + 52 + 1;
            int y = (1016 - evfPictureBox1.Height) / 2 + 35 + 1;

            evfPictureBox1.Location = new Point(x, y);

            // The overlay matches the live view exactly, so model and capture line up on screen.
            picModel.Size = evfPictureBox1.Size;
            picModel.Location = new Point(0, 0);

            // Shows the first countdown image before any tick. For nShootingTime 7 the index is 3,
            // which is time7; for 0 it is 10, which is time0.
            int pos = Thumbnail_Count.Length - nShootingTime - 1;
            picTimer.Image = Thumbnail_Count[pos];
            picTimer.Location = Thumbnail_Location[0];
            picTimer.Visible = true;

            timeCounter = 0;
            pictureCounter = 0;

            // One entry per shot. ShowPictures has six thumbnail boxes and six slot locations to
            // place them in.
            pictureList = new string[parent.ShootingCount];

            _actionSource.FireEvent(ActionEvent.Command.START_EVF, IntPtr.Zero);

            System.Threading.Tasks.Task.Delay(1000);

            bIsAllDone = false;
            bWaiting = false;
        }

        private void frmShooting_Shown(object sender, EventArgs e)
        {
            // The prepare image stays up for the 2-second timerOfPrepare interval before the
            // per-second countdown timer starts.
            timerOfPrepare.Start();
        }

        /// <summary>
        /// Alternative shooting loop: for each shot it steps picTimer through the first
        /// nShootingTime countdown images with one-second sleeps on the calling thread. It then
        /// runs TakePicture on a pool thread and awaits it before the next shot.
        /// </summary>
        private async void DoTakePicture()
        {
            for (int i = 0; i < parent.ShootingCount; i++)
            {
                for (int nIdx = 0; nIdx < nShootingTime; nIdx++)
                {
                    picTimer.Image = Thumbnail_Count[nIdx];
                    picTimer.Update();
                    Thread.Sleep(1000);
                }
                await Task.Run(() => {
                    TakePicture();
                });
            }
        }

        /// <summary>
        /// Stops both timers first, so no countdown tick or retry can fire a shot while live view
        /// and remote shooting are being turned off. The camera observers added in CameraInit are
        /// then removed from the model.
        /// </summary>
        private void frmShooting_Deactivate(object sender, EventArgs e)
        {
            timer.Stop();
            timer.Enabled = false;
            timerOfEventWait.Stop();
            timerOfEventWait.Enabled = false;

            if (imgFrame != null) imgFrame.Release();

            Application.DoEvents();
            // REMOTESHOOTING_STOP is sent only when the model reports it is not a DS type.
            if (_controller.GetModel().isTypeDS == false)
            {
                _actionSource.FireEvent(ActionEvent.Command.REMOTESHOOTING_STOP, IntPtr.Zero);
            }
            _actionSource.FireEvent(ActionEvent.Command.PRESS_OFF, IntPtr.Zero);
            _actionSource.FireEvent(ActionEvent.Command.EVF_AF_OFF, IntPtr.Zero);
            _actionSource.FireEvent(ActionEvent.Command.END_EVF, IntPtr.Zero);

            _observerList.ForEach(delegate(IObserver observer) {
                _controller.GetModel().Remove(ref observer);
            });
        }

        /// <summary>
        /// Returns the live-view size from the most recent Load, or 0×0 if none has run.
        /// </summary>
        public static Size getEvfPictureSize()
        {
            return new Size(evfPictureWidth, evfPictureHeight);
        }

        #region Camera Part

        private void CameraInit()
        {

            // These two controls receive camera events from the model once they are registered
            // below.
            _observerList.Add(evfPictureBox1);
            _observerList.Add(downloadProgressBar1);

            Thread.Sleep(1000);

            _observerList.ForEach(delegate(IObserver observer)
            {
                _controller.GetModel().Add(ref observer);
            });

            evfPictureBox1.SetActionSource(ref _actionSource);

            // Broadcast after registration so the observers already added receive these property
            // descriptions.
            CameraEvent evt = new CameraEvent(CameraEvent.Type.PROPERTY_DESC_CHANGED, (IntPtr)PropIdTv);
            _controller.GetModel().NotifyObservers(evt);

            imageQuality1.SetActionSource(ref _actionSource);

            evt = new CameraEvent(CameraEvent.Type.PROPERTY_DESC_CHANGED, (IntPtr)PropIdImageQuality);
            _controller.GetModel().NotifyObservers(evt);

            // Each hidden action button sends its assigned command through the shared action
            // source when pressed.
            actionButton1.SetActionSource(ref _actionSource);
            actionButton1.Command = ActionEvent.Command.TAKE_PICTURE;

            actionButton3.SetActionSource(ref _actionSource);
            actionButton3.Command = ActionEvent.Command.PRESS_COMPLETELY;

            actionButton2.SetActionSource(ref _actionSource);
            actionButton2.Command = ActionEvent.Command.PRESS_HALFWAY;

            _actionSource.FireEvent(ActionEvent.Command.SET_IMAGEQUALITY, (IntPtr)ImageQualitySetting);
            _actionSource.FireEvent(ActionEvent.Command.SET_EVF_AFMODE, (IntPtr)EvfAfModeSetting);

        }

        /// <summary>
        /// Countdown tick. The timer is stopped on entry and restarted on every path except the
        /// final one. Trace for nShootingTime 7: ticks with old timeCounter 0..7 show indices 3..10
        /// (time7..time0), and old value 8 gives index 11, which is skipped. At the tick where
        /// timeCounter becomes 9, 9 - 2 == 7, so a shot is fired.
        /// </summary>
        private void timer_Elapsed(object sender, EventArgs e)
        {
            timer.Stop();

            // Set by TakePictureEventHandler after the last picture; switching state ends this
            // form's session.
            if (bIsAllDone)
            {
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_SELECT);
                return;
            }

            if (bWaiting)
            {
                timer.Start();
                return;
            }

            int nPos = timeCounter++;
            // The offset from the start index makes each tick show the next image down toward
            // time0; once past the array end, the last image (time0) stays up.
            nPos = Thumbnail_Count.Length - nShootingTime - 1 + nPos;
            if (nPos < Thumbnail_Count.Length)
            {
                picTimer.Image = Thumbnail_Count[nPos];
            }

            if (timeCounter - 2 == nShootingTime)
            {
                timeCounter = 0;
                bWaiting = true;
                pictureCounter++;

                // Queues the shot on the UI thread to run after this handler returns; bWaiting
                // makes the following ticks idle until the download handler clears it.
                this.BeginInvoke(new TimerEventFiredDelegate(TakePicture));
            }
            timer.Start();
        }

        /// <summary>
        /// Fires when no camera data has arrived within 5 seconds of a shot. It runs autofocus,
        /// waits 500 ms and shoots again. TakePicture restarts this timer, so the retry repeats
        /// every 5 seconds until the data arrives.
        /// </summary>
        private void timerOfEventWait_Elapsed(object sender, EventArgs e)
        {
            timerOfEventWait.Stop();
            if (bTakePictureEventCompleted == false)
            {
                _actionSource.FireEvent(ActionEvent.Command.EVF_AF_ON, IntPtr.Zero);
                System.Threading.Thread.Sleep(500);

                TakePicture();

                _actionSource.FireEvent(ActionEvent.Command.EVF_AF_OFF, IntPtr.Zero);
                _actionSource.FireEvent(ActionEvent.Command.SET_EVF_AFMODE, (IntPtr)EvfAfModeSetting);
            }

        }

        private void timerOfVideo_Elapsed(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// One-shot: the prepare timer disposes itself, hides the prepare overlay and hands over to
        /// the per-second countdown.
        /// </summary>
        private void timerOfPrepare_Elapsed(object sender, EventArgs e)
        {
            timerOfPrepare.Stop();
            timerOfPrepare.Dispose();
            picPrepare.Visible = false;
            timer.Start();
        }

        /// <summary>
        /// Runs when downloadProgressBar1 reports camera data. Stopping timerOfEventWait first
        /// cancels the pending retry for this shot.
        /// </summary>
        private void TakePictureEventHandler(object sender, EventArgs e)
        {
            timerOfEventWait.Stop();
            bTakePictureEventCompleted = true;

            ShowPictures(pictureCounter);
            // After the final shot, bIsAllDone makes the next tick (started by ShowPictures) leave
            // for the select state.
            if (pictureCounter == parent.ShootingCount)
            {
                if (imgFrame != null)
                {
                    imgFrame.Release();
                }
                pictureCounter = 0;
                bIsAllDone = true;
            }
            // Resumes the countdown for the next shot.
            bWaiting = false;
        }

        /// <summary>
        /// The camera command is sent before the retry timer starts, so the 5-second wait is
        /// measured from the shot request.
        /// </summary>
        private void TakePicture()
        {
            _actionSource.FireEvent(ActionEvent.Command.TAKE_PICTURE, IntPtr.Zero);

            bTakePictureEventCompleted = false;
            timerOfEventWait.Start();
        }

        /// <summary>
        /// Returns the last *.JPG in the working directory in Directory.GetFiles order, which is
        /// not guaranteed to be sorted. Returns an empty string when there is none.
        /// </summary>
        private string FindPicture()
        {
            string strFilePath = "";
            string[] strFiles = Directory.GetFiles(@"./", "*.JPG", SearchOption.TopDirectoryOnly);
            if (strFiles.Length > 0)
            {
                strFilePath = strFiles[strFiles.Length - 1];
            }

            return strFilePath;
        }

        /// <summary>
        /// Processes picture number pictureCounter (1-based): it moves the download into
        /// pictureList, advances picTimer to the next slot, refreshes the model and shows the
        /// result in its thumbnail. picTimer is reached through Invoke when InvokeRequired, so that
        /// part works from either thread.
        /// </summary>
        private void ShowPictures(uint pictureCounter)
        {
            string strFile = FindPicture();

            if (IsExistFile(strFile) == false)
            {
                return;
            }

            uint nPictureIndex = pictureCounter - 1;
            // MoveFile runs before ShowRandomModel below, so the composite uses the model that was
            // on screen when this shot was taken.
            bool bMoved = MoveFile(strFile, nPictureIndex);

            // Index 5 is the sixth and last thumbnail slot, so there is no next slot for the
            // countdown image.
            if (nPictureIndex == 5)
            {
                if (picTimer.InvokeRequired)
                {
                    picTimer.Invoke((MethodInvoker)delegate () {
                        picTimer.Visible = false;
                    });
                }
                else
                {
                    picTimer.Visible = false;
                }
            }
            else
            { 
                if (picTimer.InvokeRequired)
                {
                    picTimer.Invoke((MethodInvoker)delegate () {
                        // Resets the countdown image to its starting value and moves it onto the
                        // next thumbnail slot.
                        int index = Thumbnail_Count.Length - nShootingTime - 1;
                        picTimer.Image = Thumbnail_Count[index];
                        picTimer.Location = Thumbnail_Location[nPictureIndex + 1];
                    });
                }
                else
                {
                    int index = Thumbnail_Count.Length - nShootingTime - 1;
                    picTimer.Image = Thumbnail_Count[index];
                    picTimer.Location = Thumbnail_Location[nPictureIndex + 1];
                }

                string[] fileInfos = parent.strBackgroundImgFile.Split(Path.DirectorySeparatorChar);

                if (fileInfos[fileInfos.Length - 1].Substring(0, 2) == "TD")
                {
                    ShowRandomModel();
                }
            }

            // A picture that could not be kept (MoveFile has logged why) leaves its slot empty.
            if (!bMoved)
            {
                return;
            }

            switch (nPictureIndex)
            {
                case 0:
                    // Image.FromFile keeps the file open until the image is disposed, so these
                    // saved pictures stay locked while shown.
                    pictureBox1.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                case 1:
                    pictureBox2.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                case 2:
                    pictureBox3.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                case 3:
                    pictureBox4.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                case 4:
                    pictureBox5.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                case 5:
                    pictureBox6.Image = Image.FromFile(pictureList[nPictureIndex]);
                    break;
                default:
                    pictureCounter = 0;
                    return;
            }

            pictureCounter++;
            // Restarts the countdown for the next shot, or lets the next tick see bIsAllDone.
            timer.Start();
        }

        private bool IsExistFile(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);

            if (fileInfo.Exists == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the downloaded file mirrored as ./pictures/HHmmss.jpg and records the path at
        /// fileIndex in pictureList. The name has one-second resolution, so two pictures saved
        /// within the same second get the same name. In model mode the saved picture is overwritten
        /// with the model composite. Returns false if the composite fails or any step throws
        /// (logged).
        /// </summary>
        private bool MoveFile(string fileName, uint fileIndex)
        {
            try
            {
                string childDir = "";

                string strTargetDir = Path.Combine(@"./pictures/" + childDir);
                string strFile = DateTime.Now.ToString("HHmmss") + ".jpg";
                string strTarget = Path.Combine(strTargetDir, strFile);
                Directory.CreateDirectory(strTargetDir);

                // For flipping
                ImageFlipAndDelete(fileName, strTarget);

                string[] fileInfos = parent.strBackgroundImgFile.Split(Path.DirectorySeparatorChar);

                if (fileInfos[fileInfos.Length - 1].Substring(0, 2) == "TD")
                {
                    // nSelectedModel must already be a valid index; ShowRandomModel sets it in
                    // Load and after each shot.
                    string strModelFile = modelList[nSelectedModel];
                    using Mat matPicture = ImageCompose(strModelFile, strTarget);

                    if (matPicture == null)
                    {
                        return false;
                    }

                    OpenCvSharp.Cv2.ImWrite(strTarget, matPicture);
                }

                frmShooting.pictureList[fileIndex] = strTarget;

                return true;
            }
            catch (Exception e)
            {
                Utilities.writeLog(string.Format("오류(MoveFile) : {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// The source is deleted only after the using block disposes the image, because
        /// Image.FromFile keeps the file open until then.
        /// </summary>
        private void ImageFlipAndDelete(string sourceFile, string targetFile)
        {
            using (var image = Image.FromFile(sourceFile))
            {
                image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                image.Save(targetFile);
            }

            File.Delete(sourceFile);
        }

        /// <summary>
        /// Camera model observer callback. A shutdown event shows a message and closes the form,
        /// which triggers the Deactivate cleanup path.
        /// </summary>
        public void Update(Observable from, CameraEvent e)
        {
            CameraEvent.Type eventType = e.GetEventType();
            switch (eventType)
            {
                case CameraEvent.Type.PROPERTY_CHANGED:
                    break;
                case CameraEvent.Type.SHUT_DOWN:
                    MessageBox.Show("Camera is disconnected");
                    Close();
                    break;
                default:
                    break;
            }
        }

        private void CameraRelease()
        {
        }
        #endregion

        private void btnVideoRecord_Click(object sender, EventArgs e)
        {
            if (bIsBurstModeEnabled == false)
            {
                bIsBurstModeEnabled = true;
            }
            else
            {
                bIsBurstModeEnabled = false;
            }
        }

        /// <summary>
        /// Builds an opaque mask from the alpha channel of a four-channel image. Pixels with alpha
        /// below 255 become white, and fully opaque ones become black. The input must be BGRA,
        /// because each pixel is read as Vec4b.
        /// </summary>
        private Mat getThreshImg(Mat input)
        {
            Mat matThresholded = new Mat();
            input.CopyTo(matThresholded);

            for (int i = 0; i < matThresholded.Rows; i++)
            {
                for (int j = 0; j < matThresholded.Cols; j++)
                {
                    Vec4b imgvalue = matThresholded.At<Vec4b>(i, j);
                    byte gray = (byte)((imgvalue.Item3 < 255) ? 255 : 0);
                    imgvalue.Item0 = gray;
                    imgvalue.Item1 = gray;
                    imgvalue.Item2 = gray;
                    imgvalue.Item3 = 255;

                    matThresholded.Set<Vec4b>(i, j, imgvalue);
                }
            }

            return matThresholded;
        }

        /// <summary>
        /// Overlays a model image onto a captured picture. The capture is converted to BGRA and
        /// resized to 2400×1600. The inverted mask is white exactly where the model is opaque, so
        /// only those model pixels replace the capture. The model must be four-channel and
        /// 2400×1600, because copyTo reallocates a destination of a different size or type. The
        /// returned Mat belongs to the caller, which disposes it through its using. On any
        /// exception the error is logged and null is returned.
        /// </summary>
        private Mat ImageCompose(string model, string picture)
        {
            try
            {
                // Capture Image
                using Mat matRef = OpenCvSharp.Cv2.ImRead(picture, ImreadModes.Unchanged);
                using Mat matRef1 = new Mat(matRef.Size(), MatType.CV_8UC4);
                OpenCvSharp.Cv2.CvtColor(matRef, matRef1, ColorConversionCodes.BGR2BGRA);

                Mat matAddedRef = new Mat();
                OpenCvSharp.Cv2.Resize(matRef1, matAddedRef, new OpenCvSharp.Size(2400, 1600), 0, 0);

                // Model Image
                using Mat matAdd = OpenCvSharp.Cv2.ImRead(model, ImreadModes.Unchanged);

                // Model Image Threshold
                using Mat matThresholded = getThreshImg(matAdd);

                // Inverting Model Image
                using Mat finalimg = new Mat();
                OpenCvSharp.Cv2.BitwiseNot(matThresholded, finalimg);

                // Adding Model Image and Capture Image
                OpenCvSharp.Cv2.CopyTo(matAdd, matAddedRef, finalimg);

                return matAddedRef;
            }catch(Exception ex)
            {
                Utilities.writeLog(string.Format("오류(ImageCompose) : {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Picks the model by pictureCounter rather than at random, clamped to the last file.
        /// Trace: after shot 2 model 0 is shown, after shot 5 model 1, otherwise model 2. With
        /// fewer models, the last one is used.
        /// </summary>
        private void ShowRandomModel()
        {
            nSelectedModel = Math.Min(getSelectedModel(), modelList.Length - 1);
            picModel.Image = Image.FromFile(modelList[nSelectedModel]);
        }

        private int getSelectedModel()
        {
            switch (pictureCounter)
            {
                case 2: return 0;
                case 5: return 1;
                default: return 2;
            }
        }

        /// <summary>
        /// Clamps order to the last model index. A failure to load the file is swallowed, leaving
        /// the previous image in picModel.
        /// </summary>
        private void ShowModel(uint order)
        {
            if (order > (uint)(modelList.Length - 1))
            {
                nSelectedModel = modelList.Length - 1;
            }
            else
            {
                nSelectedModel = (int)order;
            }

            try
            {
                picModel.Image = Image.FromFile(modelList[nSelectedModel]);
                picModel.Visible = true;
            }
            catch (Exception)
            {

            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With this extended style the whole window is painted bottom-up with double
                // buffering, which keeps the overlapping picture boxes from flickering as they
                // repaint.
                cp.ExStyle |= 0x02000000;  // WS_EX_COMPOSITED 추가
                return cp;
            }
        }
    }
}
