using EDSDKLib;
using System;
using System.Runtime.InteropServices;

namespace BraneVia
{
    /// <summary>
    /// The SDK's event handlers (Program registers them). The context is the GCHandle of the
    /// controller; every event becomes a command in the controller's queue, so nothing is done on
    /// the SDK's thread.
    /// </summary>
    public static class CameraEventListener
    {
        public static uint HandlePropertyEvent(uint inEvent, uint inPropertyID, uint inParam, IntPtr inContext)
        {
            CameraController controller = (CameraController)GCHandle.FromIntPtr(inContext).Target;
            switch (inEvent)
            {
                case EDSDK.PropertyEvent_PropertyChanged:
                    controller.ActionPerformed(new ActionEvent(ActionEvent.Command.GET_PROPERTY, (IntPtr)inPropertyID));
                    break;
                case EDSDK.PropertyEvent_PropertyDescChanged:
                    controller.ActionPerformed(new ActionEvent(ActionEvent.Command.GET_PROPERTYDESC, (IntPtr)inPropertyID));
                    break;
                default:
                    break;
            }
            return EDSDK.EDS_ERR_OK;
        }

        /// <summary>
        /// A new file on the camera is downloaded by the controller, which releases the item;
        /// any other object is released here.
        /// </summary>
        public static uint HandleObjectEvent(uint inEvent, IntPtr inRef, IntPtr inContext)
        {
            CameraController controller = (CameraController)GCHandle.FromIntPtr(inContext).Target;
            switch (inEvent)
            {
                case EDSDK.ObjectEvent_DirItemRequestTransfer:
                    controller.ActionPerformed(new ActionEvent(ActionEvent.Command.DOWNLOAD, inRef));
                    break;
                default:
                    if (inRef != IntPtr.Zero)
                    {
                        EDSDK.EdsRelease(inRef);
                    }
                    break;
            }
            return EDSDK.EDS_ERR_OK;
        }

        public static uint HandleStateEvent(uint inEvent, uint inParameter, IntPtr inContext)
        {
            CameraController controller = (CameraController)GCHandle.FromIntPtr(inContext).Target;
            switch (inEvent)
            {
                case EDSDK.StateEvent_Shutdown:
                    controller.ActionPerformed(new ActionEvent(ActionEvent.Command.SHUT_DOWN, IntPtr.Zero));
                    break;
                default:
                    break;
            }
            return EDSDK.EDS_ERR_OK;
        }
    }
}
