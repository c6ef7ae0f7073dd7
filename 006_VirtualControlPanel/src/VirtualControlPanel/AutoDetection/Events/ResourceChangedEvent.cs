/*
 * Event data holding a single resource string, stored as given to the constructor (null included)
 * and replaceable through the setter.
 */
using System;

namespace VirtualControlPanel.AutoDetection.Events
{
    public class ResourceChangedEvent : EventArgs
    {
        string _resource;
        public ResourceChangedEvent(string Resource)
        {
            this.Resource = Resource;
        }

        public string Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }
    }
}
