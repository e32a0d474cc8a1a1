// Plain stand-in for the camera SDK (EDSDKLib.EDSDK) with one simulated camera; not the real SDK
// and no real camera. It has only the constants, structs, delegates and Eds* calls that Program,
// EvfPictureBox and the camera layer use. The camera keeps its properties, raises the registered
// handlers on the thread of the call that caused the event, draws live-view frames (960x640) and
// pictures (2400x1600) as JPEG on the spot, and writes a picture into a file stream on download.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace EDSDKLib
{
    public static class EDSDK
    {
        // Errors
        public const uint EDS_ERR_OK = 0x00000000;
        public const uint EDS_ERR_INVALID_HANDLE = 0x00000001;
        public const uint EDS_ERR_DEVICE_NOT_FOUND = 0x00000002;
        public const uint EDS_ERR_SESSION_NOT_OPEN = 0x00000003;
        public const uint EDS_ERR_PROPERTIES_UNAVAILABLE = 0x00000004;
        public const uint EDS_ERR_OBJECT_NOTREADY = 0x00000005;

        // Property ids (Tv and ImageQuality are the values frmShooting uses)
        public const uint PropID_ImageQuality = 0x00000100;
        public const uint PropID_BatteryLevel = 0x00000200;
        public const uint PropID_Av = 0x00000407;
        public const uint PropID_Tv = 0x00000406;
        public const uint PropID_AvailableShots = 0x00000201;
        public const uint PropID_FocusInfo = 0x00000202;
        public const uint PropID_Evf_OutputDevice = 0x00000600;
        public const uint PropID_Evf_Mode = 0x00000601;
        public const uint PropID_Evf_AFMode = 0x00000602;
        public const uint PropID_Evf_Zoom = 0x00000603;
        public const uint PropID_Evf_CoordinateSystem = 0x00000604;

        public const uint EvfOutputDevice_TFT = 1;
        public const uint EvfOutputDevice_PC = 2;

        // Events
        public const uint PropertyEvent_All = 0x00000010;
        public const uint PropertyEvent_PropertyChanged = 0x00000011;
        public const uint PropertyEvent_PropertyDescChanged = 0x00000012;
        public const uint ObjectEvent_All = 0x00000020;
        public const uint ObjectEvent_DirItemRequestTransfer = 0x00000021;
        public const uint StateEvent_All = 0x00000030;
        public const uint StateEvent_Shutdown = 0x00000031;

        // Commands and their parameters
        public const uint CameraCommand_TakePicture = 0x00000001;
        public const uint CameraCommand_PressShutterButton = 0x00000002;
        public const uint CameraCommand_DoEvfAf = 0x00000003;
        public const uint CameraCommand_SetRemoteShootingMode = 0x00000004;
        public const int ShutterButton_OFF = 0;
        public const int ShutterButton_Halfway = 1;
        public const int ShutterButton_Completely = 2;
        public const int EvfAf_OFF = 0;
        public const int EvfAf_ON = 1;
        public const int RemoteShootingMode_Stop = 0;

        public const uint FileCreateDisposition_CreateAlways = 1;
        public const uint Access_ReadWrite = 1;

        public struct EdsDeviceInfo
        {
            public string szDeviceDescription;
            public uint DeviceSubType;
        }

        public struct EdsPropertyDesc
        {
            public int numElements;
            public int[] PropDesc;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct EdsRect
        {
            public int x;
            public int y;
            public int width;
            public int height;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct EdsSize
        {
            public int width;
            public int height;
        }

        public struct EdsFocusPoint
        {
            public EdsRect rect;
        }

        public struct EdsFocusInfo
        {
            public EdsRect imageRect;
            public uint pointNumber;
            public EdsFocusPoint[] focusPoint;
        }

        public struct EdsDirectoryItemInfo
        {
            public ulong Size;
            public string szFileName;
        }

        public delegate uint EdsPropertyEventHandler(uint inEvent, uint inPropertyID, uint inParam, IntPtr inContext);
        public delegate uint EdsObjectEventHandler(uint inEvent, IntPtr inRef, IntPtr inContext);
        public delegate uint EdsStateEventHandler(uint inEvent, uint inParameter, IntPtr inContext);
        public delegate uint EdsProgressCallback(uint inPercent, IntPtr inContext, ref bool outCancel);

        private const int EvfWidth = 960;
        private const int EvfHeight = 640;
        private const int PictureWidth = 2400;
        private const int PictureHeight = 1600;
        // The camera has a new live-view frame about 15 times a second.
        private static readonly TimeSpan EvfFrameInterval = TimeSpan.FromMilliseconds(66);

        private class CameraList { }

        private class Camera
        {
            public Dictionary<uint, uint> props = new Dictionary<uint, uint>();
            public bool sessionOpen;
            public int fileNumber;
            public int frameNumber;
            public DateTime lastFrame;
            public EdsPropertyEventHandler propertyHandler;
            public IntPtr propertyContext;
            public EdsObjectEventHandler objectHandler;
            public IntPtr objectContext;
            public EdsStateEventHandler stateHandler;
            public IntPtr stateContext;
        }

        private class Stream
        {
            public IntPtr pointer;
            public ulong length;
            public FileStream file;
            public EdsProgressCallback progress;
            public IntPtr progressContext;
        }

        private class EvfImage
        {
            public IntPtr stream;
        }

        private class DirItem
        {
            public string fileName;
            public byte[] data;
        }

        private static readonly object sync = new object();
        private static Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        private static int lastHandle;
        private static Camera camera;
        private static IntPtr cameraHandle;

        private static IntPtr NewHandle(object obj)
        {
            lock (sync)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                objects[handle] = obj;
                return handle;
            }
        }

        private static T Get<T>(IntPtr handle) where T : class
        {
            lock (sync)
            {
                object obj;
                objects.TryGetValue(handle, out obj);
                return obj as T;
            }
        }

        /// <summary>
        /// Starts with a freshly connected camera: live view off, 999 shots left, on AC power.
        /// </summary>
        public static uint EdsInitializeSDK()
        {
            lock (sync)
            {
                objects.Clear();
                camera = new Camera();
                camera.props[PropID_Av] = 0x30;
                camera.props[PropID_Tv] = 0x60;
                camera.props[PropID_ImageQuality] = 0x0013ff0f;
                camera.props[PropID_AvailableShots] = 999;
                camera.props[PropID_BatteryLevel] = uint.MaxValue;
                camera.props[PropID_Evf_OutputDevice] = EvfOutputDevice_TFT;
                camera.props[PropID_Evf_Mode] = 0;
                camera.props[PropID_Evf_AFMode] = 0;
                cameraHandle = NewHandle(camera);
            }
            return EDS_ERR_OK;
        }

        public static uint EdsTerminateSDK()
        {
            lock (sync)
            {
                foreach (IntPtr handle in new List<IntPtr>(objects.Keys))
                {
                    EdsRelease(handle);
                }
                camera = null;
            }
            return EDS_ERR_OK;
        }

        public static uint EdsGetCameraList(out IntPtr outCameraListRef)
        {
            outCameraListRef = NewHandle(new CameraList());
            return EDS_ERR_OK;
        }

        public static uint EdsGetChildCount(IntPtr inRef, out int outCount)
        {
            outCount = (Get<CameraList>(inRef) != null) ? 1 : 0;
            return EDS_ERR_OK;
        }

        public static uint EdsGetChildAtIndex(IntPtr inRef, int inIndex, out IntPtr outRef)
        {
            outRef = IntPtr.Zero;
            if (Get<CameraList>(inRef) == null || inIndex != 0)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            outRef = cameraHandle;
            return EDS_ERR_OK;
        }

        public static uint EdsGetDeviceInfo(IntPtr inCameraRef, out EdsDeviceInfo outDeviceInfo)
        {
            outDeviceInfo = new EdsDeviceInfo();
            if (Get<Camera>(inCameraRef) == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            outDeviceInfo.szDeviceDescription = "Simulated Camera";
            outDeviceInfo.DeviceSubType = 1;
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Frees what the handle stands for: a stream's memory or file, a directory item.
        /// </summary>
        public static uint EdsRelease(IntPtr inRef)
        {
            object obj;
            lock (sync)
            {
                if (!objects.TryGetValue(inRef, out obj))
                {
                    return EDS_ERR_INVALID_HANDLE;
                }
                objects.Remove(inRef);
            }

            Stream stream = obj as Stream;
            if (stream != null)
            {
                if (stream.pointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(stream.pointer);
                }
                if (stream.file != null)
                {
                    stream.file.Close();
                }
            }
            return EDS_ERR_OK;
        }

        public static uint EdsOpenSession(IntPtr inCameraRef)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            cam.sessionOpen = true;
            return EDS_ERR_OK;
        }

        public static uint EdsCloseSession(IntPtr inCameraRef)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            cam.sessionOpen = false;
            return EDS_ERR_OK;
        }

        public static uint EdsSetPropertyEventHandler(IntPtr inCameraRef, uint inEvent, EdsPropertyEventHandler inPropertyEventHandler, IntPtr inContext)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            cam.propertyHandler = inPropertyEventHandler;
            cam.propertyContext = inContext;
            return EDS_ERR_OK;
        }

        public static uint EdsSetObjectEventHandler(IntPtr inCameraRef, uint inEvent, EdsObjectEventHandler inObjectEventHandler, IntPtr inContext)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            cam.objectHandler = inObjectEventHandler;
            cam.objectContext = inContext;
            return EDS_ERR_OK;
        }

        public static uint EdsSetCameraStateEventHandler(IntPtr inCameraRef, uint inEvent, EdsStateEventHandler inStateEventHandler, IntPtr inContext)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            cam.stateHandler = inStateEventHandler;
            cam.stateContext = inContext;
            return EDS_ERR_OK;
        }

        /// <summary>
        /// The camera is switched off or unplugged: its state handler gets StateEvent_Shutdown on
        /// the calling thread.
        /// </summary>
        public static void ShutDownCamera()
        {
            Camera cam = camera;
            if (cam != null && cam.stateHandler != null)
            {
                cam.stateHandler(StateEvent_Shutdown, 0, cam.stateContext);
            }
        }

        public static uint EdsGetPropertyData(IntPtr inRef, uint inPropertyID, int inParam, out uint outPropertyData)
        {
            outPropertyData = 0;
            lock (sync)
            {
                Camera cam = Get<Camera>(inRef);
                if (cam != null && cam.props.TryGetValue(inPropertyID, out outPropertyData))
                {
                    return EDS_ERR_OK;
                }
                // A live-view frame is never zoomed.
                if (Get<EvfImage>(inRef) != null && inPropertyID == PropID_Evf_Zoom)
                {
                    outPropertyData = 1;
                    return EDS_ERR_OK;
                }
            }
            return EDS_ERR_PROPERTIES_UNAVAILABLE;
        }

        /// <summary>
        /// A frame's coordinate system is the picture size.
        /// </summary>
        public static uint EdsGetPropertyData(IntPtr inRef, uint inPropertyID, int inParam, out EdsSize outPropertyData)
        {
            outPropertyData = new EdsSize();
            if (Get<EvfImage>(inRef) == null || inPropertyID != PropID_Evf_CoordinateSystem)
            {
                return EDS_ERR_PROPERTIES_UNAVAILABLE;
            }
            outPropertyData.width = PictureWidth;
            outPropertyData.height = PictureHeight;
            return EDS_ERR_OK;
        }

        /// <summary>
        /// One focus point in the middle, in picture coordinates; a new array every time.
        /// </summary>
        public static uint EdsGetPropertyData(IntPtr inRef, uint inPropertyID, int inParam, out EdsFocusInfo outPropertyData)
        {
            outPropertyData = new EdsFocusInfo();
            if (Get<Camera>(inRef) == null || inPropertyID != PropID_FocusInfo)
            {
                return EDS_ERR_PROPERTIES_UNAVAILABLE;
            }
            outPropertyData.imageRect = new EdsRect { x = 0, y = 0, width = PictureWidth, height = PictureHeight };
            outPropertyData.pointNumber = 1;
            outPropertyData.focusPoint = new EdsFocusPoint[1];
            outPropertyData.focusPoint[0].rect = new EdsRect { x = PictureWidth / 2 - 50, y = PictureHeight / 2 - 50, width = 100, height = 100 };
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Av offers f/2.8 to f/16; other properties offer no list.
        /// </summary>
        public static uint EdsGetPropertyDesc(IntPtr inRef, uint inPropertyID, out EdsPropertyDesc outPropertyDesc)
        {
            outPropertyDesc = new EdsPropertyDesc();
            outPropertyDesc.PropDesc = new int[128];
            if (Get<Camera>(inRef) == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            if (inPropertyID == PropID_Av)
            {
                int[] values = { 0x20, 0x23, 0x25, 0x28, 0x2B, 0x2D, 0x30, 0x33, 0x35, 0x38, 0x3B, 0x3D, 0x40, 0x43, 0x45, 0x48 };
                values.CopyTo(outPropertyDesc.PropDesc, 0);
                outPropertyDesc.numElements = values.Length;
            }
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Stores the value and reports it through the property handler, as the camera does for
        /// every property it is given.
        /// </summary>
        public static uint EdsSetPropertyData(IntPtr inRef, uint inPropertyID, int inParam, int inPropertySize, object inPropertyData)
        {
            Camera cam = Get<Camera>(inRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            if (!cam.sessionOpen)
            {
                return EDS_ERR_SESSION_NOT_OPEN;
            }
            lock (sync)
            {
                cam.props[inPropertyID] = Convert.ToUInt32(inPropertyData);
            }
            RaisePropertyChanged(cam, inPropertyID);
            return EDS_ERR_OK;
        }

        /// <summary>
        /// TakePicture, or the shutter button pressed completely, shoots a picture; the other
        /// commands change nothing the camera shows.
        /// </summary>
        public static uint EdsSendCommand(IntPtr inCameraRef, uint inCommand, int inParam)
        {
            Camera cam = Get<Camera>(inCameraRef);
            if (cam == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            if (!cam.sessionOpen)
            {
                return EDS_ERR_SESSION_NOT_OPEN;
            }
            if (inCommand == CameraCommand_TakePicture
                || (inCommand == CameraCommand_PressShutterButton && inParam == ShutterButton_Completely))
            {
                Shoot(cam);
            }
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Draws the picture, keeps it as a new file on the card and asks for its transfer, then
        /// reports the shots left.
        /// </summary>
        private static void Shoot(Camera cam)
        {
            DirItem item = new DirItem();
            lock (sync)
            {
                cam.fileNumber++;
                cam.props[PropID_AvailableShots]--;
                item.fileName = string.Format("IMG_{0:D4}.JPG", cam.fileNumber);
            }
            item.data = DrawJpeg(PictureWidth, PictureHeight, item.fileName, cam.fileNumber);
            IntPtr handle = NewHandle(item);

            if (cam.objectHandler != null)
            {
                cam.objectHandler(ObjectEvent_DirItemRequestTransfer, handle, cam.objectContext);
            }
            RaisePropertyChanged(cam, PropID_AvailableShots);
        }

        private static void RaisePropertyChanged(Camera cam, uint propertyID)
        {
            if (cam.propertyHandler != null)
            {
                cam.propertyHandler(PropertyEvent_PropertyChanged, propertyID, 0, cam.propertyContext);
            }
        }

        public static uint EdsCreateMemoryStream(ulong inBufferSize, out IntPtr outStream)
        {
            outStream = NewHandle(new Stream());
            return EDS_ERR_OK;
        }

        /// <summary>
        /// The file is created at the path as given, so a plain name lands in the working folder.
        /// </summary>
        public static uint EdsCreateFileStream(string inFileName, uint inCreateDisposition, uint inDesiredAccess, out IntPtr outStream)
        {
            Stream stream = new Stream();
            stream.file = new FileStream(inFileName, FileMode.Create, FileAccess.ReadWrite);
            outStream = NewHandle(stream);
            return EDS_ERR_OK;
        }

        public static uint EdsGetPointer(IntPtr inStream, out IntPtr outPointer)
        {
            outPointer = IntPtr.Zero;
            Stream stream = Get<Stream>(inStream);
            if (stream == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            outPointer = stream.pointer;
            return EDS_ERR_OK;
        }

        public static uint EdsGetLength(IntPtr inStream, out ulong outLength)
        {
            outLength = 0;
            Stream stream = Get<Stream>(inStream);
            if (stream == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            outLength = stream.length;
            return EDS_ERR_OK;
        }

        public static uint EdsSetProgressCallback(IntPtr inRef, EdsProgressCallback inProgressFunc, IntPtr inContext)
        {
            Stream stream = Get<Stream>(inRef);
            if (stream == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            stream.progress = inProgressFunc;
            stream.progressContext = inContext;
            return EDS_ERR_OK;
        }

        public static uint EdsCreateEvfImageRef(IntPtr inStreamRef, out IntPtr outEvfImageRef)
        {
            outEvfImageRef = IntPtr.Zero;
            if (Get<Stream>(inStreamRef) == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            EvfImage image = new EvfImage();
            image.stream = inStreamRef;
            outEvfImageRef = NewHandle(image);
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Puts the current live-view frame into the image's memory stream. While live view is
        /// off or not sent to the PC, or before the camera has a new frame, the answer is
        /// EDS_ERR_OBJECT_NOTREADY.
        /// </summary>
        public static uint EdsDownloadEvfImage(IntPtr inCameraRef, IntPtr inEvfImageRef)
        {
            Camera cam = Get<Camera>(inCameraRef);
            EvfImage image = Get<EvfImage>(inEvfImageRef);
            Stream stream = (image != null) ? Get<Stream>(image.stream) : null;
            if (cam == null || stream == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            if (!cam.sessionOpen)
            {
                return EDS_ERR_SESSION_NOT_OPEN;
            }

            int frameNumber;
            lock (sync)
            {
                DateTime now = DateTime.Now;
                if (cam.props[PropID_Evf_Mode] == 0
                    || (cam.props[PropID_Evf_OutputDevice] & EvfOutputDevice_PC) == 0
                    || now - cam.lastFrame < EvfFrameInterval)
                {
                    return EDS_ERR_OBJECT_NOTREADY;
                }
                cam.lastFrame = now;
                frameNumber = ++cam.frameNumber;
            }

            byte[] data = DrawJpeg(EvfWidth, EvfHeight, string.Format("LIVE {0}", frameNumber), frameNumber);
            if (stream.pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(stream.pointer);
            }
            stream.pointer = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, stream.pointer, data.Length);
            stream.length = (ulong)data.Length;
            return EDS_ERR_OK;
        }

        public static uint EdsGetDirectoryItemInfo(IntPtr inDirItemRef, out EdsDirectoryItemInfo outDirItemInfo)
        {
            outDirItemInfo = new EdsDirectoryItemInfo();
            DirItem item = Get<DirItem>(inDirItemRef);
            if (item == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }
            outDirItemInfo.Size = (ulong)item.data.Length;
            outDirItemInfo.szFileName = item.fileName;
            return EDS_ERR_OK;
        }

        /// <summary>
        /// Writes the file into the stream in four parts, reporting 25, 50, 75 and 100 percent
        /// to the stream's progress callback.
        /// </summary>
        public static uint EdsDownload(IntPtr inDirItemRef, ulong inReadSize, IntPtr outStream)
        {
            DirItem item = Get<DirItem>(inDirItemRef);
            Stream stream = Get<Stream>(outStream);
            if (item == null || stream == null || stream.file == null)
            {
                return EDS_ERR_INVALID_HANDLE;
            }

            int length = (int)Math.Min(inReadSize, (ulong)item.data.Length);
            int written = 0;
            for (int part = 1; part <= 4; part++)
            {
                int end = length * part / 4;
                stream.file.Write(item.data, written, end - written);
                written = end;
                if (stream.progress != null)
                {
                    bool cancel = false;
                    stream.progress((uint)(part * 25), stream.progressContext, ref cancel);
                }
            }
            stream.file.Flush();
            return EDS_ERR_OK;
        }

        public static uint EdsDownloadComplete(IntPtr inDirItemRef)
        {
            return (Get<DirItem>(inDirItemRef) != null) ? EDS_ERR_OK : EDS_ERR_INVALID_HANDLE;
        }

        /// <summary>
        /// A gradient whose colour moves with the number, a circle for the subject, the title and
        /// the time, as JPEG.
        /// </summary>
        private static byte[] DrawJpeg(int width, int height, string title, int number)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (LinearGradientBrush background = new LinearGradientBrush(new Rectangle(0, 0, width, height),
                    Color.FromArgb((number * 23) % 256, 110, 170), Color.FromArgb(30, 30, 60), 45f))
                using (Font font = new Font(FontFamily.GenericSansSerif, height / 14f, GraphicsUnit.Pixel))
                {
                    g.FillRectangle(background, 0, 0, width, height);

                    int radius = height / 5;
                    int x = width / 2 + (int)(Math.Sin(number / 10.0) * width / 6);
                    g.FillEllipse(Brushes.Bisque, x - radius, height / 2 - radius, radius * 2, radius * 2);

                    g.DrawString(title, font, Brushes.White, height / 20f, height / 20f);
                    g.DrawString(DateTime.Now.ToString("HH:mm:ss.fff"), font, Brushes.White, height / 20f, height / 20f + font.Height);
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }
    }
}
