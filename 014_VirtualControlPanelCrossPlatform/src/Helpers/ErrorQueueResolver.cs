/*
 * Supplies fixed text for device shutdown and status conditions. Each of the eighteen
 * parameterless methods returns one constant, and nothing here reads device state or keeps any.
 * Every returned string already contains its own surrounding double-quote characters.
 */
namespace VirtualControlPanel.CrossPlatform.Helpers
{
    public static class ErrorQueueResolver
    {
        public static string ACError()
        {
            // The escaped quotes are part of the value: the caller receives "AC Fault Shutdown"
            // with both quote marks, so wrapping it in quotes again would give doubled quotes.
            return "\"AC Fault Shutdown\"";
        }

        public static string OTPError()
        {
            return "\"OTP Shutdown\"";
        }

        public static string FLDError()
        {
            return "\"Fold-Back Shutdown\"";
        }

        public static string OVPError()
        {
            return "\"OverVoltage Shutdown\"";
        }

        public static string SOError()
        {
            return "\"Daisy-Chain In (SO) Shutdown\"";
        }

        public static string OFFError()
        {
            return "\"Output-Off Shutdown\"";
        }

        public static string INT_ILCError()
        {
            return "\"Interlock Shutdown\"";
        }

        public static string ENAError()
        {
            return "\"Enable Shutdown\"";
        }

        public static string UVPError()
        {
            return "\"UVP Shutdown\"";
        }

        /// <summary>
        /// This entry and the next two describe a power or waiting state rather than a shutdown
        /// cause, but they are returned the same way as the faults.
        /// </summary>
        public static string POFFError()
        {
            return "\"System is powered off\"";
        }

        public static string PACKError()
        {
            return "\"Advanced Parallel Wait Acknowledge\"";
        }

        public static string GERRError()
        {
            return "\"General Error\"";
        }

        public static string PERRError()
        {
            return "\"Advance Parallel Last Slave Missing\"";
        }

        public static string PWSError()
        {
            return "\"Waiting for Slave Unit\"";
        }

        /// <summary>
        /// The remaining entries cover communication and internal conditions; like the rest, they
        /// take no input and return the same string on every call.
        /// </summary>
        public static string CWTError()
        {
            return "\"Communication Watchdog Timeout\"";
        }

        public static string INPOError()
        {
            return "\"Input Overflow\"";
        }

        public static string INTOError()
        {
            return "\"Internal Overflow\"";
        }

        public static string ITMOError()
        {
            return "\"Internal Timeout\"";
        }
    }
}
