/*
 * Drives one silent run. Start reads the detected state, lets the subclass ApplyState request a
 * plan, and then waits on a single flag. A successful plan triggers Execute. A failed plan, the
 * bundle's job done event or any exception from ApplyState sets the flag and releases the wait.
 */
using System;
using System.Threading.Tasks;
using App.Strings;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Silent;
using FenleVik.WindowsHelpers;

namespace App.Setup
{
    internal abstract class OperatorBase : ISilentOperator
    {
        private readonly EActionMode _actionMode;
        protected readonly IBundle bundle;
        /// <summary>
        /// Despite the SetFail name, this flag means the run is over. Start returns only after it
        /// becomes true.
        /// </summary>
        private bool _done;

        public OperatorBase(IBundle bundle, EActionMode actionMode)
        {
            _actionMode = actionMode;
            this.bundle = bundle;

            // Clears the flag before the handlers are attached, so a new operator starts out not
            // done.
            SetFail(false);
            RegisterEvents(this.bundle);

            // Every mode except uninstall is refused on a detected downgrade. The refusal happens
            // at construction, so creating the operator itself throws.
            if (this.bundle.Detector.IsDowngrade() && actionMode != EActionMode.Uninstall)
            {
                throw new Exception(StringTable.CachedText94());
            }
        }

        protected abstract void ApplyState(EState state);

        public async Task Start()
        {
            bundle.LogMessage(StringTable.CachedText157() + System.Enum.GetName(typeof(EActionMode), _actionMode));

            bundle.LogMessage(StringTable.CachedText158());
            var state = bundle.Detector.State;

            try
            {
                ApplyState(state);
            }
            catch (Exception ex)
            {
                bundle.LogMessage(StringTable.CachedText159() + ex.Message);
                SetFail();
            }

            // Completes only after a handler or the catch block above has set the flag through
            // SetFail.
            await FenleVik.WindowsHelpers.TaskEx.WaitUntil(() => isDone(), 25);

            bundle.LogMessage(StringTable.CachedText160());
        }

        private void SetFail(bool fail = true)
        {
            _done = fail;
        }

        private void RegisterEvents(IBundle bundle)
        {
            bundle.Planner.PlannedEvent += Planner_PlannedEvent;
            bundle.InstallationCompleteEvent += Bundle_InstallationCompleteEvent;
            bundle.JobDoneEvent += Bundle_JobDoneEvent;
        }

        private void Planner_PlannedEvent(PlannedEventArgs e)
        {
            if (e.Succeeded)
            {
                bundle.Execute();
            }
            else
            {
                SetFail();
            }
        }

        private void Bundle_InstallationCompleteEvent(InstallationCompleteEventArgs e)
        {
            // Completion only signals the bundle. The wait ends when the job done event sets the
            // flag.
            bundle.SignalDone();
        }

        private void Bundle_JobDoneEvent(JobDoneEventArgs e)
        {
            SetFail();
        }

        private bool isDone()
        {
            return _done;
        }
    }
}
