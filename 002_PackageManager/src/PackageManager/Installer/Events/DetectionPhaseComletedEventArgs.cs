using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application detection phase completed event.
    /// </summary>
    public class DetectionPhaseComletedEventArgs
    {
        /// <summary>
        /// Unlike most event args here, this type does not derive from EventArgs and its detector
        /// can be replaced after construction.
        /// </summary>
        private Detectors.IDetector detector;
        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.DetectionPhaseComletedEventArgs"/> class.
        /// </summary>
        /// <param name="detector">The detector.</param>
        internal DetectionPhaseComletedEventArgs(Detectors.IDetector detector)
        {
            // The detector is stored as given, so a null detector reaches handlers unchanged.
            this.Detector = detector;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The detector.
        /// </summary>
        public Detectors.IDetector Detector { get { return detector; } set { detector = value; } }

        #endregion
    }
}
