/*
 * Shared base for setup models. It keeps the bootstrapper model it was built with, forwards log
 * messages to that model's logger, and holds a completion flag that MarkComplete sets and
 * IsCompleted reads.
 */
using System;

using PackageManager.Installer.Enums;
using PackageManager.Installer.Engine;

namespace App.Setup
{
    internal abstract class ModelBase
    {
        private bool include;
        private Action<string> logMessage;
        private IBAModel bootstraperAppModel;

        public ModelBase(IBAModel model)
        {
            SetModel(model);
            // The logger is taken once here, so a null model fails inside the constructor.
            this.logMessage = model.LogMessage;
        }

        protected IBAModel GetModel()
        {
            return bootstraperAppModel;
        }

        private void SetModel(IBAModel value)
        {
            bootstraperAppModel = value;
        }

        protected void Log(string message)
        {
            this.logMessage(message);
        }

        protected bool IsCompleted()
        {
            return include;
        }

        protected EPackage ToPackage(string packageId)
        {
            return PackageResolver.PackageNameAsEPackage(packageId);
        }

        public void MarkComplete(CancelRequestedEventArgs args)
        {
            include = true;
        }
    }
}
