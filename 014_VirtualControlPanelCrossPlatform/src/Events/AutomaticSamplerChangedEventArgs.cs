/*
 * Event data carrying the new automatic sampler options; AutomaticSamplerChangedEventHandler, used
 * by IAppPreferenceXml, receives it.
 */
using System;
using VirtualControlPanel.CrossPlatform.Services.Samplers;

namespace VirtualControlPanel.CrossPlatform.Events {

    public class AutomaticSamplerChangedEventArgs : EventArgs {
        public AutomaticSamplerChangedEventArgs (AutomaticSamplerOptions samplerOptions) {
            SamplerOptions = samplerOptions;
        }
        public AutomaticSamplerOptions SamplerOptions { get; }
    }
}
