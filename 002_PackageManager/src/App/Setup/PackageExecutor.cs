using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Executors;
using PackageManager.Installer.PackageContainers;
using FenleVik.CoreHelpers.BootstrapCore;

namespace App.Setup
{
    /// <summary>
    /// A executor that executes burn sections.
    /// </summary>
    internal class PackageExecutor : ModelBase, IExecutor, IConstant
    {
        #region  > Class Level Constants
        /// <summary>
        /// A class level constants.
        /// </summary>
        private const int SuccessCode = 0;
        #endregion

        #region  > Class Level Variables
        /// <summary>
        /// A class level variable
        /// </summary>
        private IDictionary<EPackage, IExecutedPackage> executedPackages;
        /// <summary>
        /// Set true when the engine begins execution and cleared when execution completes; it stays
        /// false if execution begins after the run was already cancelled.
        /// </summary>
        private bool isExecuting;
        #endregion

        #region " Constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="App.Setup.PackageExecutor"/> class.
        /// </summary>
        /// <param name="model">The execution model.</param>
        public PackageExecutor(PackageManager.Installer.Engine.IBAModel model) : base(model)
        {
            // Keyed by package type, so each package type can hold only one result; a second
            // completion for the same type throws from Add.
            this.executedPackages = new Dictionary<EPackage, IExecutedPackage>();

            // Handlers are attached once, here, and never detached, so the engine keeps this
            // executor alive for as long as the application lives.
            this.AttachEngineEvents(model);
        }
        #endregion

        #region " Properties "

        #region " Implementation of IExecutor "

        /// <exclude />
        public bool IsExecuting { get { return this.isExecuting; } private set { this.isExecuting = value; } }
        /// <exclude />
        public EResult FinalResult
        {
            get
            {
                // Only an exit code of exactly zero counts as success; any other value, negative
                // or positive, is reported as Failed.
                return (base.GetModel() as BootstrapperHost).GetExitCode() == SuccessCode ? EResult.Succeeded : EResult.Failed;
            }
        }
        /// <exclude />
        public IDictionary<EPackage, IExecutedPackage> ExecutedPackages { get { return this.executedPackages; } }

        /// <exclude />
        public IEnumerable<EPackage> GetFailedPackages() { return this.ExecutedPackages.Where(i => i.Value.Result == EResult.Failed).Select(k => k.Key); }
        #endregion

        #endregion

        #region " Methods "

        /// <exclude />
        public new void GetModel() {
        }
        #endregion

        #region " Private Functions "

        /// <summary>
        /// Attaches the execution handlers to the bootstrapper engine.
        /// </summary>
        /// <param name="model">The model.</param>
        private void AttachEngineEvents(PackageManager.Installer.Engine.IBAModel model)
        {
            // The model must be a BootstrapperHost; any other model makes this cast yield null and
            // the next line throw.
            BootstrapperHost bootstrapper_ba = model as BootstrapperHost;

            bootstrapper_ba.GetApplication().ExecuteComplete += new EventHandler<ExecuteCompleteEventArgs>(this.ActualExecutor_ExecuteCompleted);
            bootstrapper_ba.GetApplication().ExecutePackageBegin += new EventHandler<ExecutePackageBeginEventArgs>(this.ActualExecutor_ExecutePackageBegan);
            bootstrapper_ba.GetApplication().ExecutePackageComplete += new EventHandler<ExecutePackageCompleteEventArgs>(this.ActualExecutor_ExecutePackageEnded);
            bootstrapper_ba.GetApplication().ExecuteBegin += new EventHandler<ExecuteBeginEventArgs>(this.ActualExecutor_ExecuteBegan);
            bootstrapper_ba.GetApplication().ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(this.ActualExecutor_ExecuteProgress);
            bootstrapper_ba.GetApplication().ExecuteMsiMessage += new EventHandler<ExecuteMsiMessageEventArgs>(this.ActualExecutor_ExecuteMsiMessage);
        }

        #region " Implementation of IExecutor "

        /// <exclude />
        private object executeOverallProgressChangedSyncRoot = new object();
        /// <exclude />
        private event ExecuteOverallProgressChangedEventHandler executeOverallProgressChanged;
        /// <summary>
        /// the actual execute overall progress changed event. this event will raised when execute overall progress has been changed.
        /// </summary>
        event ExecuteOverallProgressChangedEventHandler IExecutor.ExecuteOverallProgressChangedEvent { add { lock (this.executeOverallProgressChangedSyncRoot) { this.executeOverallProgressChanged += value; } } remove { lock (this.executeOverallProgressChangedSyncRoot) { this.executeOverallProgressChanged -= value; } } }
        /// <summary>
        /// Raises the <see cref="E:PackageManager.Installer.Executors.IExecutor.ExecuteOverallProgressChangedEvent" />
        /// event.
        /// </summary>
        /// <param name="e">An <see cref="T:PackageManager.Installer.Events.ExecuteOverallProgressChangedEventArgs" /> that contains the
        /// event data.</param>
        protected virtual void OnOverallProgressChanged(ExecuteOverallProgressChangedEventArgs e)
        {
            // The handler is read once, so a subscriber removed on another thread just before this
            // call may still be invoked.
            this.executeOverallProgressChanged?.Invoke(e);
        }
        /// <exclude />
        private object executePackageProgressChangedSyncRoot = new object();
        /// <exclude />
        private event ExecutePackageProgressChangedEventHandler executePackageProgressChanged;
        /// <summary>
        /// the actual execute package progress changed event. this event will raised when package execution progress has been changed.
        /// </summary>
        event ExecutePackageProgressChangedEventHandler IExecutor.ExecutePackageProgressChangedEvent { add { lock (this.executePackageProgressChangedSyncRoot) { this.executePackageProgressChanged += value; } } remove { lock (this.executePackageProgressChangedSyncRoot) { this.executePackageProgressChanged -= value; } } }
        /// <summary>
        /// Raises the <see cref="E:PackageManager.Installer.Executors.IExecutor.ExecutePackageProgressChangedEvent" />
        /// event.
        /// </summary>
        /// <param name="e">An <see cref="T:PackageManager.Installer.Events.ExecutePackageProgressChangedEventArgs" /> that contains the
        /// event data.</param>
        protected virtual void OnPackageProgressChanged(ExecutePackageProgressChangedEventArgs e)
        {
            this.executePackageProgressChanged?.Invoke(e);
        }
        /// <exclude />
        private object executePackageStartSyncRoot = new object();
        /// <exclude />
        private event ExecutePackageStartEventHandler executePackageStart;
        /// <summary>
        /// the actual execute package start event. this event will raised when package execution is begin.
        /// </summary>
        event ExecutePackageStartEventHandler IExecutor.ExecutePackageStartEvent { add { lock (this.executePackageStartSyncRoot) { this.executePackageStart += value; } } remove { lock (this.executePackageStartSyncRoot) { this.executePackageStart -= value; } } }
        /// <summary>
        /// Raises the <see cref="E:PackageManager.Installer.Executors.IExecutor.ExecutePackageStartEvent" />
        /// event.
        /// </summary>
        /// <param name="e">An <see cref="T:PackageManager.Installer.Events.ExecutePackageStartEventArgs" /> that contains the
        /// event data.</param>
        protected virtual void OnPackageStart(ExecutePackageStartEventArgs e)
        {
            this.executePackageStart?.Invoke(e);
        }
        /// <exclude />
        private object executePackageEndSyncRoot = new object();
        /// <exclude />
        private event ExecutePackageEndEventHandler executePackageEnd;
        /// <summary>
        /// the actual execute package end event. this event will raised when package execution ends.
        /// </summary>
        event ExecutePackageEndEventHandler IExecutor.ExecutePackageEndEvent { add { lock (this.executePackageEndSyncRoot) { this.executePackageEnd += value; } } remove { lock (this.executePackageEndSyncRoot) { this.executePackageEnd -= value; } } }
        /// <summary>
        /// Raises the <see cref="E:PackageManager.Installer.Executors.IExecutor.ExecutePackageEndEvent" />
        /// event.
        /// </summary>
        /// <param name="e">An <see cref="T:PackageManager.Installer.Events.ExecutePackageEndEventArgs" /> that contains the
        /// event data.</param>
        protected virtual void OnPackageEnd(ExecutePackageEndEventArgs e)
        {
            this.executePackageEnd?.Invoke(e);
        }
        /// <exclude />
        private object executedSyncRoot = new object();
        /// <exclude />
        private event ExecutedEventHandler executed;
        /// <summary>
        /// the actual executed event. this event will raised when all selected packages has been executed.
        /// </summary>
        event ExecutedEventHandler IExecutor.ExecutedEvent { add { lock (this.executedSyncRoot) { this.executed += value; } } remove { lock (this.executedSyncRoot) { this.executed -= value; } } }
        /// <summary>
        /// Raises the <see cref="E:PackageManager.Installer.Executors.IExecutor.ExecutedEvent" />
        /// event.
        /// </summary>
        /// <param name="e">An <see cref="T:PackageManager.Installer.Events.ExecutedEventArgs" /> that contains the
        /// event data.</param>
        protected virtual void OnExecuted(ExecutedEventArgs e)
        {
            this.executed?.Invoke(e);
        }
        #endregion

        #region " Other Events "

        private void ActualExecutor_ExecuteCompleted(object sender, ExecuteCompleteEventArgs e)
        {
            // Once the run is cancelled, completion is not reported: IsExecuting stays unchanged
            // and no Executed event is raised.
            if (this.IsCompleted())
                return;

            // Cleared before Executed is raised, so handlers of that event already see IsExecuting
            // as false.
            this.IsExecuting = false;
            // Passes the live dictionary rather than a copy, so handlers that change it change
            // this executor's record too.
            this.OnExecuted(new ExecutedEventArgs(this.ExecutedPackages));
        }

        private void ActualExecutor_ExecutePackageBegan(object sender, ExecutePackageBeginEventArgs e)
        {
            // Answering Cancel here asks the engine to skip this package, so no start event is
            // raised for it.
            if(this.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            // The engine package id is mapped to the package type that is used as the dictionary
            // key and event payload.
            EPackage itemType = this.ToPackage(e.PackageId);
            this.OnPackageStart(new ExecutePackageStartEventArgs(itemType));
            base.Log(String.Format(StringTable.CachedText105(), e.PackageId, e.ShouldExecute));
        }
        private void ActualExecutor_ExecutePackageEnded(object sender, ExecutePackageCompleteEventArgs e)
        {
            // After cancellation the package result is not recorded, so ExecutedPackages and
            // GetFailedPackages leave out packages that ended after the cancel.
            if (this.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            EPackage itemType = this.ToPackage(e.PackageId);
            // Only the package's status code SuccessCode counts as success; any other status is
            // recorded as Failed.
            EResult result = e.Status == SuccessCode ? EResult.Succeeded : EResult.Failed;
            // The result is recorded before the end event, so handlers of that event already find
            // this package in ExecutedPackages.
            this.executedPackages.Add(itemType, new ExecutedPackage(e.PackageId, itemType, result));
            this.OnPackageEnd(new ExecutePackageEndEventArgs(itemType));
            base.Log(StringTable.CachedText106() + e.PackageId);
        }
        private void ActualExecutor_ExecuteBegan(object sender, ExecuteBeginEventArgs e)
        {
            // Cancelling at this point stops the whole run before any package starts, and
            // IsExecuting stays false.
            if (this.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            this.IsExecuting = true;
        }
        private void ActualExecutor_ExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            // Answering Cancel from a progress callback is how the engine learns of the
            // cancellation while a package is running.
            if (this.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }

            // Package progress is raised before overall progress, so listeners always see both
            // values for the same engine callback in that order.
            this.OnPackageProgressChanged(new ExecutePackageProgressChangedEventArgs(e.ProgressPercentage));
            this.OnOverallProgressChanged(new ExecuteOverallProgressChangedEventArgs(e.OverallPercentage));
        }
        private void ActualExecutor_ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            // MSI messages are not forwarded; this handler exists only so the cancellation also
            // reaches the engine through Windows Installer messages.
            if (this.IsCompleted())
            {
                e.Result = Result.Cancel;
                return;
            }
        }
        #endregion

        #endregion
    }
}
