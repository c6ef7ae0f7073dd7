/*
 * Base class for AC view models. The constructor copies the product, interface and programming
 * object from Device, casting them to the AC-specific interfaces. Product and Interface are
 * static, so all AC view models share whatever the most recently built instance read. Three flags
 * track a system-error-queue clear: InitializeViewModel resets them, and QuerySYSTemERRorCallback
 * sets them from a device answer.
 */
namespace VirtualControlPanel.GUI.ViewModels.AC.Base
{
    #region Using \ UsingStatic Directive
    using System.Threading.Tasks;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.Products.Enums;
    using VirtualControlPanel.Products.Interfaces;
    #endregion

    internal abstract class BaseACViewModel : DynamicBaseViewModel
    {
        #region Properties
        protected IACProgramming Programming { get; }
        protected static IACSeries Product { get; set; }
        protected static EInterface Interface { get; set; }
        #endregion

        #region Constants
        private const string NoErrorMessage = "no error";
        #endregion

        #region Constructors
        public BaseACViewModel()
        {
            // With `as`, Product or Programming becomes null when the device object does not
            // implement the AC interface. Each new instance overwrites the static values for every
            // other instance.
            Product = Device.Product as IACSeries;
            Interface = Device.Interface;
            Programming = Device.Programming as IACProgramming;
        }
        #endregion

        #region Clear system error queue Functions
        private bool AbortSystErrorClear;
        private bool SystErrorAnswerd;
        private bool IsErrorQueueEmpty;

        private void InitialClearSystemErrorMembers()
        {
            AbortSystErrorClear = false;
            SystErrorAnswerd = false;
            IsErrorQueueEmpty = false;
        }

        /// <summary>
        /// Example: an answer containing "No Error" in any casing sets both IsErrorQueueEmpty and
        /// SystErrorAnswerd. Any other non-empty text sets only SystErrorAnswerd. An empty answer
        /// sets AbortSystErrorClear. A null answer, or one that is not a query message, changes no
        /// flag.
        /// </summary>
        private void QuerySYSTemERRorCallback(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedQueryMessage QueryMessage = Answer as ReceivedQueryMessage;
                if (QueryMessage != null)
                {
                    string ErrorAnswer = QueryMessage.GetAnswer();
                    if (!string.IsNullOrEmpty(ErrorAnswer))
                    {
                        if (ErrorAnswer.ToLower().Contains(NoErrorMessage))
                        {
                            IsErrorQueueEmpty = true;
                        }
                        SystErrorAnswerd = true;
                    }
                    else
                    {
                        AbortSystErrorClear = true;
                    }
                }
            }
        }
        #endregion

        public override Task InitializeViewModel()
        {
            // The flags are cleared before base initialization, so nothing left over from an
            // earlier clear carries into the new session.
            InitialClearSystemErrorMembers();
            return base.InitializeViewModel();
        }
    }
}
