/*
 * Event data for a language change. The nullable ELanguage lets the event carry null as well as a
 * value, and the value stays settable after construction.
 */
using System;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.AutoDetection.Events
{
    public class LanguageChangedEvent:EventArgs
    {

        private ELanguage? _language;

        public LanguageChangedEvent( ELanguage? Language)
        {
            this.Language = Language;
        }

        public ELanguage? Language
        {
            get { return _language; }
            set { _language = value; }
        }
    }
}
