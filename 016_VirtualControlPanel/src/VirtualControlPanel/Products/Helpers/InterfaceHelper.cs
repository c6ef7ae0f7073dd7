/*
 * Supplies the interfaces a user can pick from. It builds the list once on first use and returns
 * that same instance afterwards. The list omits Simulator and uses its own order rather than the
 * enum's.
 */
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.Helpers
{
    public static class InterfaceHelper
    {
        private static IEnumerable<EInterface> interfaceTypes;
        private static IEnumerable<EInterface> _InterfaceTypes()
        {
            if (interfaceTypes is null)
            {
                // The order LAN, RS, USB, EtherCAT, Modbus, GPIB is the order callers enumerate;
                // Simulator is absent.
                interfaceTypes = new List<EInterface>
                {
                    EInterface.LAN,
                    EInterface.RS,
                    EInterface.USB,
                    EInterface.EtherCAT,
                    EInterface.Modbus,
                    EInterface.GPIB,
                };
            }
            return interfaceTypes;
        }

        /// <summary>
        /// Callers receive the cached list itself as an IEnumerable, not a fresh copy.
        /// </summary>
        public static IEnumerable<EInterface> GetAllInterfaces()
        {
            return _InterfaceTypes();
        }
    }
}
