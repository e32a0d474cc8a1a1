/*
 * Lets the user pick a background image from thumbnails in three tabs (character, basic, event),
 * and counts down 120 seconds before returning the parent to the welcome state. On load or on a
 * tab click, a list builder fills bgFiles (and bgCutFiles in 2-inch cut mode) from folders chosen
 * by the parent's selected frame and picture direction. The old thumbnails are then removed, and
 * createBackgroundControls lays out a new grid and preselects the first entry through
 * showCheckImage. bgFiles, bgCutFiles and picBackground are index-aligned: entry i of each refers
 * to the same background. The chosen paths are handed to the parent through strBackgroundImgFile
 * and strBackgroundCutImgFile, and Forward only proceeds when the first is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneVia.Properties;
using System.IO;
using OpenCvSharp;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace BraneVia
{
    public partial class frmBackground : Form
    {
        /// <summary>
        /// Taken from MdiParent in Load, so the form must be shown as an MDI child; every handler
        /// after Load dereferences it.
        /// </summary>
        private frmMain parent;
        /// <summary>
        /// Remaining seconds shown in lblLeaveTimer; reset to 120 in Load and decremented once per
        /// timer tick.
        /// </summary>
        private ushort leaveSeconds;

        /// <summary>
        /// Parallel lists of full-size and cut image paths; bgCutFiles is only refilled when
        /// parent.bFrame2inchCut is set.
        /// </summary>
        private string[] bgFiles, bgCutFiles;
        private ushort nSelectedBackground = 0;
        /// <summary>
        /// Thumbnails for the current list; picBackground[i] shows file i and carries i in its Name
        /// after a dot.
        /// </summary>
        private PictureBox[] picBackground;
        private ushort nFirstIndex = 0, nSecondIndex = 0, nThirdIndex = 0;
        /// <summary>
        /// Indexed by the numeric value of frmMain.BACK_TYPE cast to ushort, so this order must
        /// follow that enum's values.
        /// </summary>
        private string[] BACK_DIR = { "Character", "Basic", "Event", "", "" };
        private frmMain.BACK_TYPE nSelectedBackgroundType;

        /// <summary>
        /// Folder names indexed by the frame type derived from parent.nSelectedFrame (see
        /// createCharacterFileList); valid indexes are 0 to 5.
        /// </summary>
        private string[] framePath = { "6242", "6422", "6432", "6411", "6222", "6232" };

        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all its children bottom-to-top with
        /// double buffering, which cuts flicker where transparent controls overlap the full-screen
        /// image.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// WinForms transparency shows the parent control, so the buttons, label and panel are
        /// reparented onto pictureBox1 to let its image show through. The flat buttons lose their
        /// border and hover/press colours, so only the swapped images mark a press.
        /// </summary>
        public frmBackground()
        {
            InitializeComponent();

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

            //Label
            lblLeaveTimer.Parent = pictureBox1;
            panel1.Parent = pictureBox1;
            picSelected.Parent = panel1;
            picReady.Parent = panel1;
        }

        /// <summary>
        /// Starts on the Character tab. A count of -1 (listing error) skips building thumbnails; a
        /// count of 0 is ignored by createBackgroundControls.
        /// </summary>
        private void frmBackground_Load(object sender, EventArgs e)
        {
            parent = (frmMain)MdiParent;
            leaveSeconds = 120;
            nSelectedBackgroundType = frmMain.BACK_TYPE.BACK_CHARACTER;

            int nCount = 0;

            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_CHARACTER)
            {
                nCount = createCharacterFileList(parent.chPictureDirection);
            }
            else
                nCount = createFileList(parent.chPictureDirection, frmMain.BACK_TYPE.BACK_CHARACTER);

            if (nCount > -1)
            {
                createBackgroundControls(parent.chPictureDirection, nCount);
            }
        }

        /// <summary>
        /// Gathers files from &lt;subfolder&gt;/&lt;frame&gt;/&lt;Vertical|Horizontal&gt; for every
        /// subfolder of ./backgrounds/Character, concatenated in the order GetDirectories returns
        /// them. Returns the total, 0 when there are no subfolders, or -1 on a cut-count mismatch
        /// or any IO exception.
        /// </summary>
        private int createCharacterFileList(char direction)
        {
            string[] dir = Directory.GetDirectories(@"./backgrounds/Character");
            int nCount = dir.Length;

            if (nCount < 1)
                return 0;

            nSelectedBackground = 0;

            parent.strBackgroundImgFile = "";
            bgFiles = null;
            bgCutFiles = null;

            try
            {
                // Frames above 3 are shifted down by 4, so frame 2 uses framePath[2], frame 5 uses
                // framePath[1] and frame 9 uses framePath[5].
                int nFrameType = parent.nSelectedFrame > 3 ? parent.nSelectedFrame - 3 - 1 : parent.nSelectedFrame;

                for (int i = 0; i < nCount; i++)
                {
                    // Only 'v' or 'V' selects the Vertical folder; any other direction uses
                    // Horizontal. Cut images sit in a parallel cutImage tree.
                    string strDirPath = string.Format(@"{0}/{1}/{2}", dir[i], framePath[nFrameType], ((parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "Vertical" : "Horizontal"));
                    string strDirPath2Inch = string.Format(@"{0}/cutImage/{1}/{2}", dir[i], framePath[nFrameType], ((parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "Vertical" : "Horizontal"));

                    var arrayFileList = System.IO.Directory.GetFiles(strDirPath);
                    bgFiles = (bgFiles == null) ? arrayFileList : bgFiles.Concat(arrayFileList).ToArray();

                    if (parent.bFrame2inchCut == true)
                    {
                        var arrayCutFileList = System.IO.Directory.GetFiles(strDirPath2Inch);
                        bgCutFiles = (bgCutFiles == null) ? arrayCutFileList : bgCutFiles.Concat(arrayCutFileList).ToArray();

                        // Running totals are compared after each subfolder, so a subfolder whose
                        // cut and full counts differ stops the scan at once with -1.
                        if (bgCutFiles.Length != bgFiles.Length)
                        {
                            Utilities.writeLog("[오류] 원본이미지와 컷이미지 숫자가 다릅니다.(createFileList)");
                            return -1;
                        }
                    }
                }

                return bgFiles.Length;
            }
            catch (Exception ex)
            {
                Utilities.writeLog(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Reads a single folder,
        /// ./backgrounds/&lt;BACK_DIR[type]&gt;/&lt;frame&gt;/&lt;orientation&gt;, plus its
        /// cutImage twin in cut mode, and returns the file count or -1.
        /// </summary>
        private int createFileList(char direction, frmMain.BACK_TYPE type)
        {
            // The paths are built before the try, so an out-of-range frame or type index throws to
            // the caller instead of returning -1.
            int nFrameType = parent.nSelectedFrame > 3 ? parent.nSelectedFrame - 3 - 1 : parent.nSelectedFrame;

            string strDirPath = string.Format(@"./backgrounds/{0}/{1}/{2}", BACK_DIR[(ushort)type], framePath[nFrameType], ((parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "Vertical" : "Horizontal"));
            string strDirPath2Inch = string.Format(@"./backgrounds/{0}/cutImage/{1}/{2}", BACK_DIR[(ushort)type], framePath[nFrameType], ((parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V') ? "Vertical" : "Horizontal"));
            nSelectedBackground = 0;

            parent.strBackgroundImgFile = "";

            try
            {
                bgFiles = System.IO.Directory.GetFiles(strDirPath);

                if (parent.bFrame2inchCut == true)
                {
                    bgCutFiles = System.IO.Directory.GetFiles(strDirPath2Inch);
                    if (bgCutFiles.Length != bgFiles.Length)
                    {
                        Utilities.writeLog("[오류] 원본이미지와 컷이미지 숫자가 다릅니다.(createFileList)");
                        return -1;
                    }
                }

                return bgFiles.Length;
            }
            catch (Exception ex)
            {
                Utilities.writeLog(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// picSelected is detached first so the marker disappears with the thumbnails;
        /// showCheckImage reattaches it.
        /// </summary>
        private void deleteBackgroundControls()
        {
            if (picBackground != null)
            {
                picSelected.Parent = null;
                for (int i = 0; i < picBackground.Length; i++)
                {
                    if (panel1.Controls.Contains(picBackground[i]))
                    {
                        picBackground[i].Click -= picBackground_Click;
                        panel1.Controls.Remove(picBackground[i]);
                        // A control does not free its image, and the image holds its file.
                        picBackground[i].Image.Dispose();
                        picBackground[i].Dispose();
                    }
                }

                // The preview shares the Image object of a thumbnail that was just disposed (see
                // showCheckImage), so it must drop that reference.
                picSelectedBackground.Image = null;
            }
        }

        /// <summary>
        /// Lays thumbnails in rows: for 'v', 4 columns of 100x150 spaced 144 by 170; otherwise 3
        /// columns of 150x100 spaced 210 by 120, all offset 25 px. For example, 10 vertical files
        /// give 10/4 = 2 full rows plus 1 partial row, and file 5 (row 1, column 1) lands at (169,
        /// 195).
        /// </summary>
        private void createBackgroundControls(char direction, int count)
        {
            if (count < 1)
                return;
            int nX = 0, nY = 0;

            picBackground = new PictureBox[count];
            
            // In cut mode the cut images serve as thumbnails, which relies on the equal counts
            // checked by the list builders.
            string[] fileList = parent.bFrame2inchCut ? bgCutFiles : bgFiles;

            int nWidth = direction == 'v' ? 100 : 150;
            int nHeight = direction == 'v' ? 150 : 100;

            int nMarginWidth = direction == 'v' ? 144 : 210;
            int nMarginHeight = direction == 'v' ? 170 : 120;

            // With the offsets in showCheckImage (15 or 20 left, 15 up), the marker frames a
            // thumbnail evenly: 130x180 around 100x150 leaves 15 px on every side, and 190x130
            // around 150x100 leaves 20 px at the sides and 15 px at the top and bottom.
            picSelected.Size = new System.Drawing.Size(nWidth + (direction == 'v' ? 30 : 40), nHeight + 30);

            int nPoint = 0;
            int nDepth = direction == 'v' ? 4 : 3;
            int nLoopCount = (count / nDepth) + ((count % nDepth) > 0 ? 1 : 0);

            for (int i = 0; i < nLoopCount; i++)
            {
                for (int j = 0; j < nDepth; j++)
                {
                    nX = 25 + (nMarginWidth * j);
                    nY = 25 + (nMarginHeight) * i;

                    picBackground[nPoint] = new PictureBox();
                    picBackground[nPoint].Size = new System.Drawing.Size(nWidth, nHeight);
                    picBackground[nPoint].SizeMode = PictureBoxSizeMode.StretchImage;
                    // Image.FromFile keeps the file open until the image is disposed, which
                    // deleteBackgroundControls does.
                    picBackground[nPoint].Image = Image.FromFile(fileList[nPoint]);
                    // picBackground_Click parses the number after the dot back into the array
                    // index.
                    picBackground[nPoint].Name = "picBackground." + nPoint.ToString();
                    picBackground[nPoint].BackColor = Color.Transparent;
                    picBackground[nPoint].Parent = panel1;
                    picBackground[nPoint].Click += picBackground_Click;
                    picBackground[nPoint].Location = new Point(nX, nY);
                    picBackground[nPoint].BringToFront();
                    panel1.Controls.Add(picBackground[nPoint]);

                    nPoint++;
                    // Stops in the middle of a row once every file has a control, then preselects
                    // the first entry.
                    if (nPoint == count)
                    {
                        showCheckImage(0);
                        return;
                    }
                }
            }
        }

        private void picBackground_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();
            // Takes the text after the first dot of the Name set in createBackgroundControls.
            ushort nIndex = Convert.ToUInt16(((PictureBox)sender).Name.Split('.')[1]);
            showCheckImage(nIndex);
        }

        /// <summary>
        /// An out-of-range index clears the preview, the marker and the parent's chosen path.
        /// Otherwise it frames the thumbnail, shows it enlarged and records its paths in the
        /// parent.
        /// </summary>
        private void showCheckImage(ushort index)
        {
            if (index >= bgFiles.Length)
            {
                picSelectedBackground.Image = null;
                picSelected.Visible = false;
                parent.strBackgroundImgFile = "";
                return;
            }

            // Reattached here because deleteBackgroundControls detached the marker.
            picSelected.Parent = panel1;
            int nX = picBackground[index].Location.X - (parent.chPictureDirection == 'v' ? 15 : 20);
            int nY = picBackground[index].Location.Y - 15;

            picSelected.Location = new Point(nX, nY);
            picSelected.Visible = true;

            if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                picSelectedBackground.Size = new Size(280, 420);
                picSelectedBackground.Location = new Point(480, 370);
            }
            else
            {
                picSelectedBackground.Size = new Size(420, 280);
                picSelectedBackground.Location = new Point(400, 450);
            }

            // Reuses the thumbnail's Image instead of loading the file again; this shared
            // reference is why deletion clears the preview.
            picSelectedBackground.Image = picBackground[index].Image;
            picSelectedBackground.Parent = pictureBox1;
            // A white backing is shown behind full images; cut images keep a transparent one.
            picSelectedBackground.BackColor = parent.bFrame2inchCut ? Color.Transparent : Color.White;

            parent.strBackgroundImgFile = bgFiles[index];
            parent.strBackgroundCutImgFile = parent.bFrame2inchCut ? bgCutFiles[index] : "";
            
            // The thumbnail is drawn above the marker, so only the marker's border shows around
            // it.
            picBackground[index].BringToFront();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Decrements before display, so the first tick shows 01:59; for example, 75 seconds shows
        /// 01:15. At 0 the timer is stopped and disposed before switching to the welcome state, so
        /// the ushort never wraps below zero.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            leaveSeconds--;
            ushort nMinute = (ushort)(leaveSeconds / 60);
            ushort nSecond = (ushort)(leaveSeconds % 60);

            string strTimer = string.Format("{0}:{1}", nMinute.ToString("D2"), nSecond.ToString("D2"));

            lblLeaveTimer.Text = strTimer;

            if (leaveSeconds == 0)
            {
                timer1.Stop();
                timer1.Dispose();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        /// <summary>
        /// Started on Shown rather than Load, so the countdown runs only once the form is visible.
        /// </summary>
        private void frmBackground_Shown(object sender, EventArgs e)
        {
            timer1.Start();
        }

        /// <summary>
        /// Press shows the highlighted image and plays the sound; navigation waits for mouse-up.
        /// </summary>
        private void btnBack_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            btnBack.Image = Resources.back_s;
        }

        private void btnBack_MouseUp(object sender, MouseEventArgs e)
        {
            btnBack.Image = Resources.back;

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME);
        }

        /// <summary>
        /// A click on the active tab only plays the sound. Otherwise it records the type in the
        /// parent, highlights this tab, builds the new file list, and only then removes the old
        /// thumbnails and builds new ones. The list builders clear the parent's chosen path, so an
        /// empty folder leaves nothing selected.
        /// </summary>
        private void picBasic_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();
            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_BASIC)
                return;

            picReady.Visible = false;
            picSelectedBackground.Visible = true;

            nSelectedBackgroundType = frmMain.BACK_TYPE.BACK_BASIC;
            parent.nBackgroundType = nSelectedBackgroundType;
            picBasic.Image = Resources.basic_s;
            picCharacter.Image = Resources.character;
            picEvent.Image = Resources.events;

            int nCount = 0;

            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_CHARACTER)
                nCount = createCharacterFileList(parent.chPictureDirection);
            else
                nCount = createFileList(parent.chPictureDirection, frmMain.BACK_TYPE.BACK_BASIC);

            deleteBackgroundControls();
            if (nCount > -1)
            {
                createBackgroundControls(parent.chPictureDirection, nCount);
            }
            
        }

        /// <summary>
        /// Same sequence as picBasic_Click, using the per-subfolder Character scan.
        /// </summary>
        private void picCharacter_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_CHARACTER)
                return;

            picReady.Visible = false;
            picSelectedBackground.Visible = true;

            nSelectedBackgroundType = frmMain.BACK_TYPE.BACK_CHARACTER;
            parent.nBackgroundType = nSelectedBackgroundType;
            picBasic.Image = Resources.basic;
            picCharacter.Image = Resources.character_s;
            picEvent.Image = Resources.events;

            int nCount = 0;

            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_CHARACTER)
                nCount = createCharacterFileList(parent.chPictureDirection);
            else
                nCount = createFileList(parent.chPictureDirection, frmMain.BACK_TYPE.BACK_CHARACTER);

            deleteBackgroundControls();
            if (nCount > -1)
            {
                createBackgroundControls(parent.chPictureDirection, nCount);
            }
        }

        /// <summary>
        /// Unlike the other tabs, a listing error of -1 shows the picReady placeholder instead of
        /// the preview.
        /// </summary>
        private void picEvent_Click(object sender, EventArgs e)
        {
            parent.PlayClickSound();

            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_EVENT)
                return;

            nSelectedBackgroundType = frmMain.BACK_TYPE.BACK_EVENT;
            parent.nBackgroundType = nSelectedBackgroundType;
            picBasic.Image = Resources.basic;
            picCharacter.Image = Resources.character;
            picEvent.Image = Resources.events_s;

            int nCount = 0;
            if (nSelectedBackgroundType == frmMain.BACK_TYPE.BACK_CHARACTER)
                nCount = createCharacterFileList(parent.chPictureDirection);
            else
                nCount = createFileList(parent.chPictureDirection, frmMain.BACK_TYPE.BACK_EVENT);

            deleteBackgroundControls();

            if (nCount > -1)
            {
                picReady.Visible = false;
                picSelectedBackground.Visible = true;
                createBackgroundControls(parent.chPictureDirection, nCount);
            }
            else
            {
                picReady.Visible = true;
                picSelectedBackground.Visible = false;
            }
        }

        private void btnForward_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
            btnForward.Image = Resources.forward_s;
        }

        /// <summary>
        /// Stays on this form and shows a modal message while no background path is recorded;
        /// otherwise moves the parent to the print-count state.
        /// </summary>
        private void btnForward_MouseUp(object sender, MouseEventArgs e)
        {
            btnForward.Image = Resources.forward;

            if (parent.strBackgroundImgFile.Trim().Length == 0)
            {
                BraneVia.frmMessageBox f = new frmMessageBox("배경을 선택하세요");
                f.ShowDialog();
                return;
            }

            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT_COUNT);
        }
    }
}
