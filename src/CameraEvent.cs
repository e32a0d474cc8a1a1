using System;

namespace BraneVia
{
    /// <summary>
    /// What the model tells its observers. The argument depends on the type: a property id for
    /// the property events, a pointer to an EVFDataSet for EVFDATA_CHANGED, a percentage for
    /// PROGRESS.
    /// </summary>
    public class CameraEvent
    {
        public enum Type
        {
            NONE,
            PROPERTY_CHANGED,
            PROPERTY_DESC_CHANGED,
            EVFDATA_CHANGED,
            PROGRESS,
            DOWNLOAD_COMPLETE,
            SHUT_DOWN
        }

        private Type _type;
        private IntPtr _arg;

        public CameraEvent(Type type, IntPtr arg)
        {
            this._type = type;
            this._arg = arg;
        }

        public Type GetEventType()
        {
            return this._type;
        }

        public IntPtr GetArg()
        {
            return this._arg;
        }
    }
}
