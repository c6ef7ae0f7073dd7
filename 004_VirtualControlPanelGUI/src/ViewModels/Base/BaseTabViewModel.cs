/*
 * Adds tab activation to the device view model base. ActiveViewModel wraps a flag in a
 * TabStateEvent, starts every IsActivatedChanged handler and returns only after all of them
 * finish. The constructor subscribes the virtual OnActivatedChanged, so subclasses react to
 * activation by overriding it. Static helpers publish view switches and progress-bar state, and a
 * lazily resolved shared logger records entries.
 */
using Prism.Events;
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;

namespace VirtualControlPanel.GUI.ViewModels.Base
{
    abstract class BaseTabViewModel : BaseCoreViewModel
    {
        private string tabName;

        private static IFriendlyLogger friendlyLogger;

        public BaseTabViewModel()
        {
            // Binds the most-derived override, so the invocation list is never empty after
            // construction.
            IsActivatedChanged += OnActivatedChanged;
        }

        public string TabName
        {
            get { return tabName; }
            set
            {
                tabName = value;
                OnPropertyChanged(nameof(TabName));
            }
        }

        protected event TabStateEventHandler IsActivatedChanged;
        protected virtual async Task FireIsActivatedChanged(TabStateEvent e)
        {
            // Each handler starts in subscription order and runs synchronously up to its first
            // await. WhenAll then waits for all of them, and a failure in any one surfaces here.
            Delegate[] invocationList = IsActivatedChanged.GetInvocationList();
            Task[] handlerTasks = new Task[invocationList.Length];

            for (int i = 0; i < invocationList.Length; i++)
            {
                handlerTasks[i] = ((TabStateEventHandler)invocationList[i])(this, e);
            }

            await Task.WhenAll(handlerTasks);
        }

        /// <summary>
        /// Contains no await, so the base version completes synchronously.
        /// </summary>
        public virtual async Task OnActivatedChanged(object sender, TabStateEvent e) { }
        public async Task<TabStateEvent> ActiveViewModel(bool state)
        {
            TabStateEvent args = new TabStateEvent(state);
            await FireIsActivatedChanged(args);
            return args;
        }

        protected static void SwitchTab(EView View)
        {
            EventsManager.Instance.eventHanlder.GetEvent<DisplayViewEvent>().Publish(View);
        }

        protected static void ProgressBarState(EBackgroundStatus backgroundStatus)
        {
            ProgressBarEventArgs arg = new ProgressBarEventArgs(backgroundStatus);
            EventsManager.Instance.eventHanlder.GetEvent<ProgressBarEvent>().Publish(arg);
        }

        private static IFriendlyLogger FriendlyLogger
        {
            get
            {
                // Resolved from the container on first use, then shared by every tab view model.
                if (friendlyLogger == null)
                {
                    friendlyLogger = ContainerManager.Resolve<IFriendlyLogger>();
                }
                return friendlyLogger;
            }
        }

        protected void Add2FriendlyLogger(IEntry entry)
        {
            FriendlyLogger.AddEntry(entry);
        }
    }
}
