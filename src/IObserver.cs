/*
 * Receives a CameraEvent along with the Observable that sent it.
 */
namespace BraneVia
{
    public interface IObserver
    {
        void Update(Observable from, CameraEvent e);
    }
}
