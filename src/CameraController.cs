/*
 * Runs camera commands against the SDK and writes their results into the shared CameraModel.
 * Commands reach ActionPerformed from ActionSource, from CameraEventListener and from DownloadEvf
 * itself, and wait in a blocking queue. One background thread takes them out, runs Execute for
 * each and logs nonzero error codes. Run must come first: it opens the session, loads the first
 * properties and only then starts that thread, so commands queued before it simply wait. Results
 * reach observers through the model's NotifyObservers; during Run they go out on the caller's
 * thread.
 */
using EDSDKLib;
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace BraneVia
{
    /// <summary>
    /// Does the camera work for each command. Commands are queued and run one after another on
    /// the controller's own thread, never on the caller's: EvfPictureBox asks for the next frame
    /// from inside its frame notification, which runs on the UI thread.
    /// </summary>
    public class CameraController : ActionListener
    {
        private CameraModel _model;
        private BlockingCollection<ActionEvent> _queue = new BlockingCollection<ActionEvent>();
        private Thread _thread;
        /// <summary>
        /// Kept in a field so the delegate stays reachable while the SDK holds it as the progress
        /// callback during EdsDownload.
        /// </summary>
        private EDSDK.EdsProgressCallback _progressCallback;

        /// <summary>
        /// The model passed in is kept, not copied, so observers see what this controller writes
        /// into it.
        /// </summary>
        public CameraController(ref CameraModel model)
        {
            this._model = model;
            this._progressCallback = new EDSDK.EdsProgressCallback(ProgressFunc);
        }

        public CameraModel GetModel()
        {
            return this._model;
        }

        /// <summary>
        /// Opens the session and reads the camera's properties into the model on the caller's
        /// thread, then starts the command thread. It is a background thread, so a command that
        /// is still waiting does not keep the program alive.
        /// </summary>
        public void Run()
        {
            IntPtr camera = _model.Camera;
            uint err = EDSDK.EdsOpenSession(camera);

            if (err == EDSDK.EDS_ERR_OK)
            {
                EDSDK.EdsDeviceInfo deviceInfo;
                err = EDSDK.EdsGetDeviceInfo(camera, out deviceInfo);
                _model.isTypeDS = (deviceInfo.DeviceSubType != 0);
            }

            // The first reads run only if both the session and the device info succeeded. Each one
            // notifies observers, so observers added after Run miss these first values.
            if (err == EDSDK.EDS_ERR_OK)
            {
                GetProperty(EDSDK.PropID_Av);
                GetProperty(EDSDK.PropID_AvailableShots);
                GetProperty(EDSDK.PropID_BatteryLevel);
                GetProperty(EDSDK.PropID_Evf_OutputDevice);
                GetProperty(EDSDK.PropID_Evf_AFMode);
                // Only the aperture gets its list of allowed values here; other descriptions come
                // later through property events.
                GetPropertyDesc(EDSDK.PropID_Av);
            }
            else
            {
                Utilities.writeLog(string.Format("카메라 연결 오류: 0x{0:X}", err));
            }

            // The thread starts even when the session failed, so queued commands still run and log
            // their own errors.
            _thread = new Thread(ProcessCommands);
            _thread.IsBackground = true;
            _thread.Start();
        }

        public override void ActionPerformed(ActionEvent e)
        {
            // Only queues, so it returns at once on any thread, including the SDK's callbacks and
            // the controller's own thread when DownloadEvf asks again.
            _queue.Add(e);
        }

        private void ProcessCommands()
        {
            // Blocks while the queue is empty and runs one command at a time in the order they
            // were added.
            foreach (ActionEvent e in _queue.GetConsumingEnumerable())
            {
                // A failing command is logged and the loop goes on to the next one.
                try
                {
                    uint err = Execute(e);
                    if (err != EDSDK.EDS_ERR_OK)
                    {
                        Utilities.writeLog(string.Format("카메라 명령 오류({0}): 0x{1:X}", e.GetCommand(), err));
                    }
                }
                catch (Exception ex)
                {
                    Utilities.writeLog(string.Format("오류({0}): {1}", e.GetCommand(), ex.Message));
                }

                // Nothing after CLOSING is run: the session is closed.
                if (e.GetCommand() == ActionEvent.Command.CLOSING)
                {
                    return;
                }
            }
        }

        private uint Execute(ActionEvent e)
        {
            IntPtr camera = _model.Camera;
            // For GET_PROPERTY and GET_PROPERTYDESC the argument is a property id, and for the SET
            // commands it is the value to write; DOWNLOAD uses the untouched pointer instead.
            uint arg = (uint)e.GetArg();

            switch (e.GetCommand())
            {
                case ActionEvent.Command.TAKE_PICTURE:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_TakePicture, 0);
                case ActionEvent.Command.PRESS_HALFWAY:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_PressShutterButton, EDSDK.ShutterButton_Halfway);
                case ActionEvent.Command.PRESS_COMPLETELY:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_PressShutterButton, EDSDK.ShutterButton_Completely);
                case ActionEvent.Command.PRESS_OFF:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_PressShutterButton, EDSDK.ShutterButton_OFF);
                case ActionEvent.Command.START_EVF:
                    return StartEvf();
                case ActionEvent.Command.END_EVF:
                    return EndEvf();
                case ActionEvent.Command.DOWNLOAD_EVF:
                    return DownloadEvf();
                case ActionEvent.Command.GET_PROPERTY:
                    return GetProperty(arg);
                case ActionEvent.Command.GET_PROPERTYDESC:
                    return GetPropertyDesc(arg);
                case ActionEvent.Command.SET_AV:
                    // Each SET writes the argument as a 4-byte value; the model is not updated
                    // here.
                    return EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Av, 0, sizeof(uint), arg);
                case ActionEvent.Command.SET_IMAGEQUALITY:
                    return EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_ImageQuality, 0, sizeof(uint), arg);
                case ActionEvent.Command.SET_EVF_AFMODE:
                    return EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Evf_AFMode, 0, sizeof(uint), arg);
                case ActionEvent.Command.EVF_AF_ON:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_DoEvfAf, EDSDK.EvfAf_ON);
                case ActionEvent.Command.EVF_AF_OFF:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_DoEvfAf, EDSDK.EvfAf_OFF);
                case ActionEvent.Command.REMOTESHOOTING_STOP:
                    return EDSDK.EdsSendCommand(camera, EDSDK.CameraCommand_SetRemoteShootingMode, EDSDK.RemoteShootingMode_Stop);
                case ActionEvent.Command.DOWNLOAD:
                    return Download(e.GetArg());
                case ActionEvent.Command.SHUT_DOWN:
                    // Only the observers are told; the session stays open until CLOSING.
                    _model.NotifyObservers(new CameraEvent(CameraEvent.Type.SHUT_DOWN, IntPtr.Zero));
                    return EDSDK.EDS_ERR_OK;
                case ActionEvent.Command.CLOSING:
                    return EDSDK.EdsCloseSession(camera);
                // NONE and any other command do nothing and count as success, so nothing is
                // logged.
                default:
                    return EDSDK.EDS_ERR_OK;
            }
        }

        /// <summary>
        /// Turns live view on with its output to the PC. The camera then reports the output
        /// device, which starts EvfPictureBox's frame requests.
        /// </summary>
        private uint StartEvf()
        {
            IntPtr camera = _model.Camera;
            // Live view mode must be on before the output device is set; a failure here skips the
            // second step.
            uint err = EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Evf_Mode, 0, sizeof(uint), (uint)1);

            if (err == EDSDK.EDS_ERR_OK)
            {
                // The OR keeps the outputs the camera already had and adds the PC bit, using the
                // value last read into the model.
                uint device = _model.EvfOutputDevice | EDSDK.EvfOutputDevice_PC;
                err = EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Evf_OutputDevice, 0, sizeof(uint), device);
            }

            // Records whether both steps succeeded; DownloadEvf's retries depend on it.
            _model.isEvfEnable = (err == EDSDK.EDS_ERR_OK);
            return err;
        }

        private uint EndEvf()
        {
            IntPtr camera = _model.Camera;
            // Cleared first, so a DOWNLOAD_EVF still in the queue that meets a frame not yet ready
            // stops asking again.
            _model.isEvfEnable = false;

            // Clears only the PC bit and leaves the camera's other outputs as the model last read
            // them.
            uint device = _model.EvfOutputDevice & ~EDSDK.EvfOutputDevice_PC;
            uint err = EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Evf_OutputDevice, 0, sizeof(uint), device);

            if (err == EDSDK.EDS_ERR_OK)
            {
                // Live view mode is turned off only after the PC output is gone.
                err = EDSDK.EdsSetPropertyData(camera, EDSDK.PropID_Evf_Mode, 0, sizeof(uint), (uint)0);
            }
            return err;
        }

        /// <summary>
        /// Fetches one frame and hands it to the observers as a pointer to an EVFDataSet; the
        /// stream is released once they return. A frame that is not ready yet is asked for again
        /// a little later, as long as live view is on.
        /// </summary>
        private uint DownloadEvf()
        {
            IntPtr stream = IntPtr.Zero;
            IntPtr evfImage = IntPtr.Zero;

            // Each step runs only if the one before succeeded, so err holds the first failure; the
            // memory stream starts empty and takes the frame's JPEG.
            uint err = EDSDK.EdsCreateMemoryStream(0, out stream);

            if (err == EDSDK.EDS_ERR_OK)
            {
                err = EDSDK.EdsCreateEvfImageRef(stream, out evfImage);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                err = EDSDK.EdsDownloadEvfImage(_model.Camera, evfImage);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                EVFDataSet evfData = new EVFDataSet();
                evfData.stream = stream;
                EDSDK.EdsGetPropertyData(evfImage, EDSDK.PropID_Evf_Zoom, 0, out evfData.zoom);
                EDSDK.EdsGetPropertyData(evfImage, EDSDK.PropID_Evf_CoordinateSystem, 0, out evfData.sizeJpegLarge);

                // The struct is copied to unmanaged memory because a CameraEvent carries only an
                // IntPtr; observers must copy what they need before they return.
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EVFDataSet)));
                Marshal.StructureToPtr(evfData, ptr, false);
                try
                {
                    _model.NotifyObservers(new CameraEvent(CameraEvent.Type.EVFDATA_CHANGED, ptr));
                }
                finally
                {
                    // Freed even if an observer throws, so the pointer is no longer valid once
                    // NotifyObservers returns.
                    Marshal.FreeHGlobal(ptr);
                }
            }

            // Both handles are released on every path, success or not, and the image reference
            // goes before the stream it was made from.
            if (evfImage != IntPtr.Zero)
            {
                EDSDK.EdsRelease(evfImage);
            }
            if (stream != IntPtr.Zero)
            {
                EDSDK.EdsRelease(stream);
            }

            // A frame that is not ready counts as success, so nothing is logged. For example, with
            // live view on, this thread waits 30 ms and then queues a new DOWNLOAD_EVF behind any
            // commands already waiting.
            if (err == EDSDK.EDS_ERR_OBJECT_NOTREADY)
            {
                if (_model.isEvfEnable)
                {
                    Thread.Sleep(30);
                    ActionPerformed(new ActionEvent(ActionEvent.Command.DOWNLOAD_EVF, IntPtr.Zero));
                }
                return EDSDK.EDS_ERR_OK;
            }
            return err;
        }

        /// <summary>
        /// Reads one property into the model and tells the observers its id.
        /// </summary>
        private uint GetProperty(uint id)
        {
            IntPtr camera = _model.Camera;
            uint err;

            // Focus info is a struct and needs its own overload; every other id is read as a uint.
            if (id == EDSDK.PropID_FocusInfo)
            {
                EDSDK.EdsFocusInfo focusInfo;
                err = EDSDK.EdsGetPropertyData(camera, id, 0, out focusInfo);
                if (err == EDSDK.EDS_ERR_OK)
                {
                    _model.FocusInfo = focusInfo;
                }
            }
            else
            {
                uint data;
                err = EDSDK.EdsGetPropertyData(camera, id, 0, out data);
                if (err == EDSDK.EDS_ERR_OK)
                {
                    // Ids not listed here are read but not stored, yet observers are still told
                    // below.
                    switch (id)
                    {
                        case EDSDK.PropID_Av:
                            _model.Av = data;
                            break;
                        case EDSDK.PropID_AvailableShots:
                            _model.AvailableShot = data;
                            break;
                        case EDSDK.PropID_BatteryLevel:
                            _model.BatteryLebel = data;
                            break;
                        case EDSDK.PropID_Evf_OutputDevice:
                            _model.EvfOutputDevice = data;
                            break;
                        case EDSDK.PropID_Evf_AFMode:
                            _model.EvfAFMode = data;
                            break;
                        default:
                            break;
                    }
                }
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                // The id travels as the event's argument; for PropID_Av, observers read the new
                // value from the model's Av.
                _model.NotifyObservers(new CameraEvent(CameraEvent.Type.PROPERTY_CHANGED, (IntPtr)id));
            }
            return err;
        }

        private uint GetPropertyDesc(uint id)
        {
            EDSDK.EdsPropertyDesc desc;
            uint err = EDSDK.EdsGetPropertyDesc(_model.Camera, id, out desc);

            if (err == EDSDK.EDS_ERR_OK)
            {
                // Only the aperture's description is kept in the model; other ids still notify
                // observers.
                if (id == EDSDK.PropID_Av)
                {
                    _model.AvDesc = desc;
                }
                _model.NotifyObservers(new CameraEvent(CameraEvent.Type.PROPERTY_DESC_CHANGED, (IntPtr)id));
            }
            return err;
        }

        /// <summary>
        /// Saves a new file from the camera into the working folder under the camera's own name
        /// (IMG_0001.JPG), then tells the observers. The directory item is released here.
        /// </summary>
        private uint Download(IntPtr dirItem)
        {
            IntPtr stream = IntPtr.Zero;
            EDSDK.EdsDirectoryItemInfo dirItemInfo;

            uint err = EDSDK.EdsGetDirectoryItemInfo(dirItem, out dirItemInfo);

            if (err == EDSDK.EDS_ERR_OK)
            {
                // szFileName has no folder, so the file is created relative to the working folder;
                // CreateAlways overwrites a file of the same name.
                err = EDSDK.EdsCreateFileStream(dirItemInfo.szFileName,
                    EDSDK.FileCreateDisposition_CreateAlways, EDSDK.Access_ReadWrite, out stream);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                // Progress reports for this stream go to ProgressFunc as percentages.
                err = EDSDK.EdsSetProgressCallback(stream, _progressCallback, IntPtr.Zero);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                err = EDSDK.EdsDownload(dirItem, dirItemInfo.Size, stream);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                // Tells the camera the transfer is finished; this is skipped when the download
                // failed.
                err = EDSDK.EdsDownloadComplete(dirItem);
            }

            // The file is closed before the observers look for it.
            if (stream != IntPtr.Zero)
            {
                EDSDK.EdsRelease(stream);
            }
            // Released on every path, failed or not, so the caller must not use the item after
            // this call.
            EDSDK.EdsRelease(dirItem);

            if (err == EDSDK.EDS_ERR_OK)
            {
                _model.NotifyObservers(new CameraEvent(CameraEvent.Type.DOWNLOAD_COMPLETE, IntPtr.Zero));
            }
            return err;
        }

        private uint ProgressFunc(uint inPercent, IntPtr inContext, ref bool outCancel)
        {
            // The percentage travels as the event's argument; outCancel is left as it is, so the
            // download is never cancelled from here.
            _model.NotifyObservers(new CameraEvent(CameraEvent.Type.PROGRESS, (IntPtr)inPercent));
            return EDSDK.EDS_ERR_OK;
        }
    }
}
