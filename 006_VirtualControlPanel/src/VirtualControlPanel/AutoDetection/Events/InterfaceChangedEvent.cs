/*
 * Event data for an interface change. The nullable EInterface lets the event carry null as well as
 * a value, and the value stays settable after construction.
 */
using System;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.AutoDetection.Events
{
    public  class InterfaceChangedEvent : EventArgs
    {
        
        private EInterface? _interface;

        public InterfaceChangedEvent(EInterface? Interface)
        {
            this.Interface = Interface;

        }

        public EInterface? Interface
        {
            get { return _interface; }
            set { _interface = value; }
        }
    }
}
