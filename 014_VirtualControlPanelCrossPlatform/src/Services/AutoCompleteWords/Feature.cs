using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords
{
    /// <summary>
    /// This class hold the features words and the type of feature with the view that this feature are used
    /// </summary>
    class Feature
    {
        /// <summary>
        /// Properties are set after construction; FeaturesWords stays null until assigned.
        /// </summary>
        public Feature() { }

        public EView View { get; set; }

        public EFeature FeatureType { get; set; }

        public IEnumerable<string> FeaturesWords { get; set; }
    }
}
