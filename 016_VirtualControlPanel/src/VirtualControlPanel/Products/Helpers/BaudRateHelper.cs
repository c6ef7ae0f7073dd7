/*
 * Supplies the full set of baud rates and converts rate text into an EBaudRate. Both public
 * methods share one list that is built on first use and then reused. The conversion depends on
 * each member's numeric value equalling its rate, so the rate's decimal text is what callers must
 * pass.
 */
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.Helpers
{
    public static class BaudRateHelper
    {
        /// <summary>
        /// Null until the first call; afterwards it holds one shared list.
        /// </summary>
        private static IEnumerable<EBaudRate> baudRatetTypes;
        private static IEnumerable<EBaudRate> _BaudRateTypes()
        {
            if (baudRatetTypes is null)
            {
                // Ascending order, all eight members, so enumeration order is predictable.
                baudRatetTypes = new List<EBaudRate>
                {
                    EBaudRate.Bd1200,
                    EBaudRate.Bd2400,
                    EBaudRate.Bd4800,
                    EBaudRate.Bd9600,
                    EBaudRate.Bd19200,
                    EBaudRate.Bd38400,
                    EBaudRate.Bd57600,
                    EBaudRate.Bd115200,
                };
            }
            return baudRatetTypes;
        }

        public static IEnumerable<EBaudRate> GetAllBaudRates()
        {
            return _BaudRateTypes();
        }

        /// <summary>
        /// Matches by exact text: "9600" gives Bd9600, while "09600", " 9600" or a rate not in the
        /// list give null.
        /// </summary>
        public static EBaudRate? ConvertStrToEBaudRate(string BaudRate)
        {
            foreach (EBaudRate r in _BaudRateTypes())
            {
                // A null argument never equals the generated text, so the loop ends and null is
                // returned.
                if (((int)r).ToString() == BaudRate)
                {
                    return r;
                }
            }
            return null;
        }
    }
}
