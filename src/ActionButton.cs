/*
 * Button that sends its Command with a zero argument to the action source, then runs normal click
 * handling.
 */
using System;
using System.Windows.Forms;

namespace BraneVia
{
    class ActionButton : Button
    {
        private ActionSource _actionSource;
        public ActionEvent.Command Command { get; set; }

        /// <summary>
        /// Must be called before the first click.
        /// </summary>
        public void SetActionSource(ref ActionSource actionSource)
        {
            this._actionSource = actionSource;
        }

        protected override void OnClick(EventArgs e)
        {
            this._actionSource.FireEvent(Command, IntPtr.Zero);
            base.OnClick(e);
        }
    }
}
