/*
 * Finds devices on an EtherCAT bus reached through a named local network adapter and returns their
 * config addresses. GetLocalNetworkInterfaceIDs lists the usable adapters as (name, id) pairs.
 * GetNetworkInterfacesNames exposes only the names for selection, and GetEtherCATDevices passes a
 * chosen name to GetResourceForIPDevice. That method takes an access object from AccessHelper,
 * locks it and rescans the slaves. It keeps the slaves whose name and manufacturer id match the
 * constants below, then releases and removes the access in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CoreHelpers;
using VirtualControlPanel.DeviceAccess;

using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Communications.EtherCAT;

namespace VirtualControlPanel.AutoDetection.EtherCAT
{
    public class EtherCATDiscovery
    {
        /// <summary>
        /// A slave's name must begin with this text before its manufacturer id is read, so slaves
        /// with any other name are skipped.
        /// </summary>
        private const string FenredexSearchPrefix = "Genesys+";
        /// <summary>
        /// Parsed with Convert.ToInt32(..., 16), which accepts the 0x prefix. Each slave's id
        /// string is parsed with Int32.TryParse, which reads only decimal text, so it must arrive
        /// as decimal text of the same value to match.
        /// </summary>
        private const string GenesysManufacturerId = "0x00FF00FF";
        public IEnumerable<string> GetEtherCATDevices(string InterfaceCardName)
        {
            return GetResourceForIPDevice(InterfaceCardName);
        }

        /// <summary>
        /// Returns the adapter names for the caller to pick from. If GetLocalNetworkInterfaceIDs
        /// returns null, Select throws and the catch turns that into an empty list, so this method
        /// never returns null.
        /// </summary>
        public static IEnumerable<string> GetNetworkInterfacesNames()
        {
            try
            {
                IEnumerable<string> InstalledCards = GetLocalNetworkInterfaceIDs().Select(x => x.Item1).ToList();
                if (InstalledCards.Count() > 0)
                {
                    return InstalledCards;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

        private IBaseDeviceAccess GetDeviceAccess(IDeviceProp devProp)
        {

            return AccessHelper.GetBaseAccess(devProp);
        }


        /// <summary>
        /// Returns the config addresses of the matching slaves on the adapter whose Name equals the
        /// argument. It returns an empty list when no adapter matches, when the access is not
        /// EtherCAT-capable or when no slave matches. It returns null when AccessHelper gives no
        /// access or the adapter listing fails. Exceptions from slave queries are swallowed, and
        /// whatever was collected before them is still returned.
        /// </summary>
        private List<string> GetResourceForIPDevice(string EtherCATGenesysDevice)
        {
            try
            {
               
                List<Tuple<string, string>> TheLocalNetworkInterfaceIDs = GetLocalNetworkInterfaceIDs();
                List<String> DiscoveredIPDevices = new List<string>();
                foreach (Tuple<string, string> LocalNetworkInterfaceID in TheLocalNetworkInterfaceIDs)
                {

                    // The match is on the adapter Name (Item1), not its Id, so the argument must
                    // be one of the names from GetNetworkInterfacesNames.
                    if (EtherCATGenesysDevice == LocalNetworkInterfaceID.Item1)
                    {


                      
                        EtherCATDevice devProp = new EtherCATDevice(ESeries.NONE, null, EtherCATGenesysDevice);
                        IBaseDeviceAccess devAccess = GetDeviceAccess(devProp);//send the ethercat device to the accessmanager
                        if (devAccess == null)
                        {
                            return null; //something went wrong with the access
                        }
                        try
                        {

                      
                            // The lock is taken before any bus query, and the finally below pairs
                            // it with LossAccess even when a query throws.
                            devAccess.IOAccess.AcquireAccess();//lock the access to the ethercat addapter
                            int ManufacturerId = Convert.ToInt32(GenesysManufacturerId, 16);
                            // Only an access that implements IBaseEtherCATDeviceAccess can scan;
                            // any other type adds nothing, and the result is an empty list.
                            IBaseEtherCATDeviceAccess x = devAccess as IBaseEtherCATDeviceAccess;
                            if (x != null)
                            {
                                int NumberOfSlavesFound = x.Reconfig();

                                // Reconfig returns the slave count, and slaves are numbered from
                                // 1. A count of 3 queries slaves 1, 2 and 3, while zero or a
                                // negative count skips the loop.
                                if (NumberOfSlavesFound >0)
                                {
                                    //there is something morethan the ethercat XIO
                                    //iterate over each slave
                                    for(UInt32 SlaveDevice = 1; SlaveDevice <= NumberOfSlavesFound; SlaveDevice++)
                                    {
                                        string SlaveName = x.GetEtherCATSlaveDeviceName(SlaveDevice);//get the string description
                                        //some of the devices are slaves as a bridge or a card
                                        if (!String.IsNullOrEmpty(SlaveName) && SlaveName.StartsWith(FenredexSearchPrefix))
                                        {
                                            //check the manufacturer id of the slave
                                          
                                            string SlaveManufacturerId = x.GetEtherCATSlaveManufacturerId(SlaveDevice);
                                            // Example: GenesysManufacturerId gives ManufacturerId
                                            // 16711935. A slave reporting "16711935" matches,
                                            // while one reporting "0x00FF00FF" fails TryParse and
                                            // is skipped.
                                            if (!String.IsNullOrEmpty(SlaveName) && Int32.TryParse(SlaveManufacturerId, out int Id) && Id == ManufacturerId)
                                            {
                                                //found the Genesys xiao
                                                //find its config addres, its the mac address

                                                string MacAddress = x.GetEtherCATSlaveConfigAddress(SlaveDevice);
                                                // A slave that passes both checks but reports an
                                                // empty config address is dropped without any error.
                                                if (!String.IsNullOrEmpty(MacAddress))
                                                {
                                                    //found the required one.
                                                    DiscoveredIPDevices.Add(MacAddress);
                                                }
                                            }
                                        }
                                        
                                    }
                                }

                                
                            }



                           


                        }
                        catch (Exception ex)
                        {

                        }
                        finally
                        {
                            // Runs whenever devAccess was obtained: it releases the lock and
                            // removes the access from AccessHelper by its key, so the access does
                            // not stay registered after the scan.
                            devAccess.IOAccess.LossAccess();
                            AccessHelper.Remove(devAccess.Key);
                        }
              
                    }


                }

                return DiscoveredIPDevices;
            
            }
            catch (Exception ex)
            {

            }


            return null;
        }




      

        /// <summary>
        /// Getting a list of all Network Interface Id from the local machine
        /// </summary>
        /// <returns></returns>
        private static List<Tuple<string, string>> GetLocalNetworkInterfaceIDs()
        {
            var localNetworkInterfaceIDs = new List<Tuple<string, string>>();

            try
            {
                // Only adapters that are up, can send, support multicast and are not loopback are
                // kept. An exception during enumeration makes the method return null instead of a
                // partial list.
                foreach (var networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (!networkInterface.IsReceiveOnly &&
                        networkInterface.SupportsMulticast &&
                        networkInterface.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                        networkInterface.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                    {
                        localNetworkInterfaceIDs.Add(new Tuple<string, string>(networkInterface.Name, networkInterface.Id));

                    }
                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return localNetworkInterfaceIDs;

        }
    }
}
