using System;
using System.Collections.Generic;

namespace BraneVia
{
    public class ActionSource
    {
        private List<ActionListener> listeners = new List<ActionListener>();

        public void AddActionListener(ref ActionListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveActionListener(ref ActionListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// Hands the command to every listener; the controller only queues it, so this returns at
        /// once on any thread.
        /// </summary>
        public void FireEvent(ActionEvent.Command command, IntPtr arg)
        {
            ActionEvent e = new ActionEvent(command, arg);
            for (int i = 0; i < listeners.Count; ++i)
            {
                listeners[i].ActionPerformed(e);
            }
        }
    }
}
