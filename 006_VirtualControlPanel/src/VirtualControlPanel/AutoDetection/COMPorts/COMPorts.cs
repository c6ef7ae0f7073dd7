using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;   //need to add reference
using System.Management; //need to add reference

namespace VirtualControlPanel.AutoDetection.COMPorts
{
    /// <summary>
    /// Lists serial ports as RS-232 only, as USB ones matched by id, or as both combined.
    /// </summary>
    public static class COMPorts
    {
        private static readonly string UsbVEPPID = ((char)((byte)42)).ToString()+((char)((byte)178)).ToString() ;
        private static readonly string Usb_SearchCon = ((char)((byte)65)).ToString()+((char)((byte)38)).ToString() ;
        private static readonly string UsbName =((char)((byte)137)).ToString()+((char)((byte)95)).ToString() ;
        private static readonly string InstanceName = ((char)((byte)50)).ToString()+((char)((byte)167)).ToString() ;
        private static readonly string UsbQuery = ((char)((byte)109)).ToString()+((char)((byte)117)).ToString() ;
        /// <summary>
        /// Gets the list of all COMPORTS of each RS-232 and USB.
        /// </summary>
        /// <returns></returns>

        #region Public API

        public static string[] GetRSCOMPors()
        {
            return GetRsCOMPorts();
        }

        public static string[] GetUSBCOMPors()
        {
            return GetUsbCOMPorts(UsbVEPPID);
        }

        public static string[] GetAllCOMPors()
        {
            return GetAllCOMPorts();
        }
        #endregion


        /// <summary>
        /// Get all COMPorts of RS-232 
        /// </summary>
        /// <returns></returns>
        private static string[] GetRsCOMPorts()
        {
            // The USB ports are also reported by SerialPort, so they are subtracted here to leave
            // the RS-232 ones.
            string[] rsCom = GetRsCOMPortsRaw();
            string[] usbCom = GetUsbCOMPorts(UsbVEPPID);
            List<String> comPorts = new List<string>();
            foreach (string com in rsCom)
            {
                if (usbCom == null || !usbCom.Any(x => x == com))
                {
                    comPorts.Add(com);
                }
            }
            return comPorts.ToArray();
        }

        /// <summary>
        /// Low level operation of finding the all RS-232 comports
        /// </summary>
        /// <returns></returns>
        private static string[] GetRsCOMPortsRaw()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Low level operation of finding the all usb comports by device manufactoring ids
        /// </summary>
        /// <param name="VEP_PID"></param>
        /// <returns></returns>
        private static string[] GetUsbCOMPorts(string VEP_PID)
        {

            try
            {
                List<String> PortsFound = new List<String>();
                // WMI query. Each result supplies an instance name and a name that is checked for
                // the id pair.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@UsbQuery))
                {
                    foreach (ManagementBaseObject VirtualEnsemblePort in searcher.Get())
                    {
                        string instanceName = (string)VirtualEnsemblePort.GetPropertyValue(InstanceName);

                        string VEPName = (string)VirtualEnsemblePort.GetPropertyValue(UsbName);

                        if (VEPName.Contains( Usb_SearchCon + VEP_PID))
                        {
                            // The port name is the text between the two delimiter characters in
                            // the instance name.
                            int startIndex = instanceName.IndexOf(((char)((byte)135)).ToString()) + 1;//""(") when found look for atrings inbetween
                            int endIndex = instanceName.IndexOf(((char)((byte)41)).ToString());//")
                            string comPort = instanceName.Substring(startIndex, endIndex - startIndex);
                            PortsFound.Add(comPort);
                        }
                    }
                    return PortsFound.ToArray();
                }

            }
            catch
            {
                // Any failure, including finding no resource, gives null instead of an empty
                // array.
                return null; //method throw second exception if no resource were found
            }
        }

        /// <summary>
        /// Get the Combined  COMPorts which have the USB and RS-232
        /// </summary>
        /// <returns></returns>
        private static string[] GetAllCOMPorts()
        {
            string[] rsCom = GetRsCOMPortsRaw();
            string[] usbCom = GetUsbCOMPorts(UsbVEPPID);

            // The HashSet removes ports reported by both sources, so each appears once. Order is
            // not kept.
            HashSet<string> available = new HashSet<string>(rsCom);

            if (usbCom != null)
            {
                available.UnionWith(usbCom);
            }

            return available.ToArray();
        }
    }
}
