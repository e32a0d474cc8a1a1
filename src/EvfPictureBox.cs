/*
 * Picture box that shows the camera's live view and keeps the live-view download loop going.
 * Update is first moved onto the UI thread. When a frame arrives it is drawn, and the action
 * source is asked for focus info and the next frame, so each frame triggers the next request. A
 * change of the output device starts the loop when the PC bit turns on. Each frame is copied out
 * of the SDK stream, kept as an OpenCV Mat on frmShooting, cropped to the box's aspect ratio,
 * mirrored, and shown only while the model reports EVF enabled.
 */
using EDSDKLib;
using OpenCvSharp;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraneVia
{
    class EvfPictureBox : PictureBox, IObserver
    {
        private delegate void _Update(Observable from, CameraEvent e);
        private CameraModel _model;
        /// <summary>
        /// Becomes true once the PC output bit is seen set, so the first frame is requested only
        /// once per activation.
        /// </summary>
        private bool _active;

        private bool m_bDrawZoomFrame;

        private EDSDK.EdsFocusInfo m_focusInfo;

        private ActionSource _actionSource;

        public void SetActionSource(ref ActionSource actionSource)
        {
            this._actionSource = actionSource;
        }
        public EvfPictureBox()
        {
            this._active = false;
        }

        public void Update(Observable from, CameraEvent e)
        {
            if(InvokeRequired)
            {
                // Invoke waits until the UI thread has run Update, so the calling thread is held
                // until the event is handled.
                Invoke(new _Update(Update), new object[] { from, e });
                return;
            }

            var eventType = e.GetEventType();

            _model = (CameraModel)from;

            uint id;
            switch (eventType)
            {
                case CameraEvent.Type.EVFDATA_CHANGED:
                    EVFDataSet evfData
                        = (EVFDataSet)Marshal.PtrToStructure(e.GetArg(), typeof(EVFDataSet));
                    this.OnDrawImage(evfData);
                    id = EDSDK.PropID_FocusInfo;
                    this._actionSource.FireEvent(ActionEvent.Command.GET_PROPERTY, (IntPtr)id);
                    // In this class, only this request and the one on activation ask for frames,
                    // so this line keeps frames coming.
                    this._actionSource.FireEvent(ActionEvent.Command.DOWNLOAD_EVF, IntPtr.Zero);
                    break;
                case CameraEvent.Type.PROPERTY_CHANGED:
                    id = (uint)e.GetArg();
                    if((id == EDSDK.PropID_Evf_OutputDevice))
                    {
                        uint dev = _model.EvfOutputDevice;
                        // Other output-device bits may also be set; only the PC bit is tested.
                        if(!_active && ((dev & EDSDK.EvfOutputDevice_PC) != 0))
                        {
                            _active = true;
                            _actionSource.FireEvent(ActionEvent.Command.DOWNLOAD_EVF, IntPtr.Zero);
                        }

                        if(_active && ((dev & EDSDK.EvfOutputDevice_PC) == 0))
                        {
                            _active = false;
                            return;
                        }

                        return;
                    }

                    // Skipped until a frame is shown, because the scale depends on the displayed
                    // Image size.
                    if((id == EDSDK.PropID_FocusInfo) && (Image != null))
                    {
                        float lScaleWidth = 1;
                        float lScaleHeight = 1;

                        m_focusInfo = _model.FocusInfo;
                        // Maps camera focus coordinates to the displayed image. For example, an
                        // Image 640 wide and an imageRect 1280 wide give 0.5, so a point at x 400
                        // with width 100 becomes x 200 with width 50, truncated to int.
                        lScaleWidth = (float)Image.Width / (float)m_focusInfo.imageRect.width;
                        lScaleHeight = (float)Image.Height / (float)m_focusInfo.imageRect.height;

                        for (uint i = 0; i < m_focusInfo.pointNumber; i++)
                        {
                            m_focusInfo.focusPoint[i].rect.x = (int)(m_focusInfo.focusPoint[i].rect.x * lScaleWidth);
                            m_focusInfo.focusPoint[i].rect.y = (int)(m_focusInfo.focusPoint[i].rect.y * lScaleHeight);
                            m_focusInfo.focusPoint[i].rect.width = (int)(m_focusInfo.focusPoint[i].rect.width * lScaleWidth);
                            m_focusInfo.focusPoint[i].rect.height = (int)(m_focusInfo.focusPoint[i].rect.height * lScaleHeight);
                        }

                        return;
                    }

                    if((id == EDSDK.PropID_Evf_AFMode))
                    {
                        // True only when the AF mode is any value other than 2 and the model
                        // reports isTypeDS.
                        m_bDrawZoomFrame = ((_model.EvfAFMode != 2) && (_model.isTypeDS));
                        break;
                    }

                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// First resizes the box to getEvfPictureSize, then crops the frame around its center to
        /// the box's height-to-width ratio without scaling. For a 640x480 box and a 960x640 frame,
        /// 0.75 exceeds 0.667, so width = 640*640/480 = 853, height = 640, x = 53 and y = 0. Any
        /// exception is logged and null is returned.
        /// </summary>
        private Image ResizeImage(Image img)
        {
            if (null == img)
            {
                return img;
            }

            try
            {
                using Bitmap bit = new Bitmap(img);
                this.Size = frmShooting.getEvfPictureSize();

                int width;
                int height;

                if ((float)this.Size.Height / (float)this.Size.Width <= (float)img.Height / (float)img.Width)
                {
                    //横に合わせる
                    width = img.Width;
                    // Multiplying before dividing keeps integer precision; the full width is kept
                    // and the height shrinks to the box ratio.
                    height = img.Width * this.Size.Height / this.Size.Width;
                }
                else
                {
                    //縦にあわせる
                    width = img.Height * this.Size.Width / this.Size.Height;
                    height = img.Height;
                }

                // Halving the leftover margins centers the crop.
                int x = (img.Width - width) / 2;
                int y = (img.Height - height) / 2;

                return bit.Clone(new Rectangle(x, y, width, height), PixelFormat.Undefined);
            }
            catch (Exception ex)
            {
                Utilities.writeLog(string.Format("오류: {0}", ex.Message));
                return null;
            }

        }
        /// <summary>
        /// One converter is shared by all instances.
        /// </summary>
        private static ImageConverter imgconv = new ImageConverter();
        private void OnDrawImage(EVFDataSet evfDataSet)
        {
            IntPtr ptr;
            // The bytes are copied into a managed buffer so both the Image and the Mat are decoded
            // from the same copy.
            EDSDK.EdsGetPointer(evfDataSet.stream, out ptr);
            ulong length;
            EDSDK.EdsGetLength(evfDataSet.stream, out length);

            byte[] buff = new byte[length];
            Marshal.Copy(ptr, buff, 0, (int)length);

            Image img = (Image)imgconv.ConvertFrom(buff);

            // The previous Mat is disposed before replacement, so frmShooting holds only the
            // latest frame, decoded in color.
            frmShooting.imgFrame?.Dispose();
            frmShooting.imgFrame = Mat.FromImageData(buff, ImreadModes.Color);

            Image resized = ResizeImage(img);
            img.Dispose();
            // A frame that cannot be cropped is not shown; Update still asks for the next one.
            if (resized == null)
            {
                return;
            }
            img = resized;
            // Mirrors the frame horizontally.
            img.RotateFlip(RotateFlipType.RotateNoneFlipX);

            Bitmap bitmap = new Bitmap(img);

            int iWidth = bitmap.Width;
            int iHeight = bitmap.Height;

            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(img, 0, 0);
            // Focus rectangles are drawn only at zoom 1 and when both large JPEG dimensions are
            // non-zero.
            if ((evfDataSet.zoom == 1) && (evfDataSet.sizeJpegLarge.width != 0) && (evfDataSet.sizeJpegLarge.height != 0))
            {
                OnDrawFocusRect(ref g, ref evfDataSet, ref iWidth, ref iHeight);
            }
            g.Dispose();
            img.Dispose();

            // The frame is still decoded while EVF is disabled, but the box is cleared. The frame
            // shown before is let go.
            Image shown = Image;
            if (_model.isEvfEnable)
            {
                Image = bitmap;
            }
            else
            {
                Image = null;
                bitmap.Dispose();
            }
            shown?.Dispose();

        }

        private void OnDrawFocusRect(ref Graphics g, ref EVFDataSet evfDataSet, ref int iWidth, ref int iHeight)
        {
        }
    }
}
