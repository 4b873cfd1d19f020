/*
 * Carries an event kind to handlers; closeQueue is the only kind, fixed at construction and read
 * through Type.
 */
using System;

namespace eDocDropZone
{
    public class OtherEventArgs : EventArgs
    {
        public enum EventType { closeQueue };

        private OtherEventArgs.EventType eventType;

        public OtherEventArgs.EventType Type
        {
            get
            {
                return eventType;
            }
        }

        public OtherEventArgs(OtherEventArgs.EventType t)
        {
            eventType = t;
        }
    }
}
