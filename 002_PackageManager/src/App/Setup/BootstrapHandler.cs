/*
 * Holds a model together with a detector, a planner and an executor supplied at construction, and
 * passes the same model to the base class. It exposes a single package check.
 */
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Engine;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Planners;
using PackageManager.Installer.Status;
using FenleVik.CoreHelpers.BootstrapCore;

namespace App.Setup
{
    internal class BootstrapHandler : ModelBase, IStatusSummarizer, IConstant
    {
        private IDetector _detector;
        private IPlanner _planner;
        private IExecutor _executor;
        private IBAModel _model;

        public BootstrapHandler(IBAModel model, IDetector detector, IPlanner planner, IExecutor executor) : base(model)
        {
            _model = model;
            _detector = detector;
            _planner = planner;
            _executor = executor;
        }

        /// <summary>
        /// Returns false for every package value, so no caller ever sees a package reported as
        /// handled.
        /// </summary>
        public bool CanHandlePackage(EPackage package)
        {
            return false;
        }
    }
}
