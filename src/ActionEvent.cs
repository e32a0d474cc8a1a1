using System;

namespace BraneVia
{
    /// <summary>
    /// A command for the camera controller with its argument (a property value, a property id or
    /// a directory item, depending on the command).
    /// </summary>
    public class ActionEvent
    {
        public enum Command
        {
            NONE,
            TAKE_PICTURE,
            PRESS_HALFWAY,
            PRESS_COMPLETELY,
            PRESS_OFF,
            START_EVF,
            END_EVF,
            DOWNLOAD_EVF,
            GET_PROPERTY,
            GET_PROPERTYDESC,
            SET_AV,
            SET_IMAGEQUALITY,
            SET_EVF_AFMODE,
            EVF_AF_ON,
            EVF_AF_OFF,
            REMOTESHOOTING_STOP,
            DOWNLOAD,
            SHUT_DOWN,
            CLOSING
        }

        private Command _command;
        private IntPtr _arg;

        public ActionEvent(Command command, IntPtr arg)
        {
            this._command = command;
            this._arg = arg;
        }

        public Command GetCommand()
        {
            return this._command;
        }

        public IntPtr GetArg()
        {
            return this._arg;
        }
    }
}
