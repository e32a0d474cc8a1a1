/*
 * Holds observers in the order they were added and hands each CameraEvent to all of them through
 * Update, passing this object as the source; one added twice gets every event twice.
 */
using System.Collections.Generic;

namespace BraneVia
{
    public abstract class Observable
    {
        private List<IObserver> observers = new List<IObserver>();

        public void Add(ref IObserver observer)
        {
            observers.Add(observer);
        }

        public void Remove(ref IObserver observer)
        {
            observers.Remove(observer);
        }

        public void NotifyObservers(CameraEvent e)
        {
            for(int i = 0; i < observers.Count; ++i)
            {
                observers[i].Update(this, e);
            }
        }
    }
}
