/*
 * Exposes communication-failure texts as read-only static string properties. Each getter forwards
 * to one numbered StringResources.LoadText method and returns its result unchanged, with no
 * caching, formatting or fallback. Because nothing is stored here, every read calls
 * StringResources again and reflects whatever it supplies at that moment.
 */
using App.Localization;

namespace VirtualControlPanel.UserMessages
{
    /// <summary>
    /// The class is static and holds no instance state, so it is read directly, as in
    /// CommunicationAlerts.PortIsClosed; the region only groups the names and has no effect at run
    /// time.
    /// </summary>
    public static class CommunicationAlerts
    {
        #region "Communication exceptions custom messages"
        /// <summary>
        /// Reads LoadText0, the same index UserDialogMessages.OopsMessage reads, so both names
        /// yield one resource and a change to that text shows up under both.
        /// </summary>
        public static string OopsMessage
        {
            get
            {
                return StringResources.LoadText0();
            }
        }

        public static string ConnectionFailedOopsMessage
        {
            get
            {
                return StringResources.LoadText1();
            }
        }

        public static string ConnectionFailedDeviceOff
        {
            get
            {
                return StringResources.LoadText2();
            }
        }

        public static string ConnectionFailedPortIsNull
        {
            get
            {
                return StringResources.LoadText3();
            }
        }

        public static string ConnectionFailedPortIsBusy
        {
            get
            {
                return StringResources.LoadText4();
            }
        }

        public static string ConnectionFailedIP
        {
            get
            {
                return StringResources.LoadText5();
            }
        }

        public static string ConnectionFailedSocketClose
        {
            get
            {
                return StringResources.LoadText6();
            }
        }

        public static string ConnectionFailedCheckComm
        {
            get
            {
                return StringResources.LoadText7();
            }
        }

        public static string PortUnableToOpened
        {
            get
            {
                return StringResources.LoadText8();
            }
        }

        public static string PortIsClosed
        {
            get
            {
                return StringResources.LoadText9();
            }
        }

        public static string CommunicationOopsMessage
        {
            get
            {
                return StringResources.LoadText10();
            }
        }

        public static string BufferIsNull
        {
            get
            {
                return StringResources.LoadText11();
            }
        }

        public static string RangeException
        {
            get
            {
                return StringResources.LoadText12();
            }
        }

        public static string NullEception
        {
            get
            {
                return StringResources.LoadText13();
            }
        }

        /// <summary>
        /// The indices in this class run from LoadText0 to LoadText14 in declaration order, with
        /// none reused inside the class; UserDialogMessages picks up at LoadText15.
        /// </summary>
        public static string ArgumentIsNull
        {
            get
            {
                return StringResources.LoadText14();
            }
        }

        #endregion "Communication exceptions custom messages"
    }
}
