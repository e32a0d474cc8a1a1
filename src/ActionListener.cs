/*
 * Receives each command that an ActionSource fires to its listeners.
 */
namespace BraneVia
{
    public abstract class ActionListener
    {
        public abstract void ActionPerformed(ActionEvent e);
    }
}
