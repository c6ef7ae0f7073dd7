/*
 * Holds the user's auto-detection choices: the interfaces, product series, discovery methods and
 * command languages that are enabled, an address range and a baud-rate window. The setters switch
 * entries on in one option dictionary, and the series setter also adds a product object to a
 * filter list. The IsXxxOptEnable queries read the same dictionary back. GetRSBaudRateArray merges
 * the RS rates of the chosen products inside the window, so SetSeriesOpt and the baud setters must
 * run before it. The properties build the enum lists, product list and dictionary on first use.
 */
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Helpers;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Products.DC;

namespace VirtualControlPanel.AutoDetection
{
    public class AutoDetectOptions
    {
        /// <summary>
        /// Backing fields for the properties below; each stays null until its property is first
        /// read.
        /// </summary>
        private IEnumerable<EBaudRate> _allBaudRates;
        private IEnumerable<EInterface> _allInterfaces;
        private List<ISeries> _productFilter;
        private Dictionary<EOption, bool> _optionFilter;

        // Constant
        private const int MaxAddress = 31;
        private const int MinAddress = 0;

        // User setting
        private int _iMaxAddress;
        private int _iMinAddress;
        /// <summary>
        /// Inclusive window that filters product RS baud rates; the constructor sets it to the
        /// lowest and highest known rate.
        /// </summary>
        private int _iLowBaudRate;
        private int _iHighBaudRate;

        private IEnumerable<EBaudRate> AllBaudRates
        {
            get
            {
                // Built once: the helper's rates are copied and sorted ascending by enum value, so
                // the first element is the lowest and the last the highest, which the constructor
                // relies on.
                if (_allBaudRates == null)
                {
                    List<EBaudRate> BaudRates = BaudRateHelper.GetAllBaudRates().ToList();
                    BaudRates.Sort();
                    _allBaudRates = BaudRates;
                }

                return _allBaudRates;
            }
        }

        private IEnumerable<EInterface> AllInterfaces => _allInterfaces ?? (_allInterfaces = InterfaceHelper.GetAllInterfaces());

        private List<ISeries> ProductFilter => _productFilter ?? (_productFilter = new List<ISeries>());

        /// <summary>
        /// Every option starts false, so each query answers false until a setter turns it on. All
        /// sixteen keys are present, so the indexer reads in the queries always find their key.
        /// </summary>
        private Dictionary<EOption, bool> OptionFilter => _optionFilter ?? (_optionFilter = new Dictionary<EOption, bool>
        {
            {EOption.Genesys, false},
            {EOption.GenesysPlus, false },
            {EOption.ZPlus, false },
            {EOption.LAN, false},
            {EOption.RS, false },
            {EOption.USB, false },
            {EOption.EtherCAT, false},
            {EOption.Modbus, false },
            {EOption.IEEE, false },
            {EOption.SCPI, false },
            {EOption.GEN, false },
            {EOption.SDOPDO, false },
            {EOption.Registers, false },
            {EOption.VXI, false },
            {EOption.mDNS, false },
            {EOption.ARP, false }
        });

        public AutoDetectOptions()
        {
            _iMaxAddress = MaxAddress;
            _iMinAddress = MinAddress;
            // If the helper returns no rates, ElementAt throws here.
            _iLowBaudRate = (int)AllBaudRates.ElementAt(0);
            _iHighBaudRate = (int)AllBaudRates.ElementAt(AllBaudRates.Count() - 1);
        }

        /// <summary>
        /// Stored as given, with no range check; GetRSBaudRateArray compares product rates against
        /// it inclusively.
        /// </summary>
        public void SetLowBaudRateOpt(int LowBaudRate)
        {
            _iLowBaudRate = LowBaudRate;
        }

        public void SetHighBaudRateOpt(int HighBaudRate)
        {
            _iHighBaudRate = HighBaudRate;
        }

        /// <summary>
        /// A flag is set only when its interface appears in InterfaceHelper's list. A false
        /// argument leaves an earlier true in place, so this method can only switch flags on. The
        /// IEEE option is driven by the GPIB interface.
        /// </summary>
        public void SetInterfaceOpt(bool AddLANFilter, bool AddUSBFilter, bool AddRSFilter, bool AddEtherCATFilter, bool AddModbusFilter, bool AddIEEEFilter)
        {
            foreach (EInterface eInterface in AllInterfaces)
            {
                switch (eInterface)
                {
                    case EInterface.LAN:
                        if (AddLANFilter)
                        {
                            OptionFilter[EOption.LAN] = true;
                        }
                        break;
                    case EInterface.RS:
                        if (AddRSFilter)
                        {
                            OptionFilter[EOption.RS] = true;
                        }
                        break;
                    case EInterface.USB:
                        if (AddUSBFilter)
                        {
                            OptionFilter[EOption.USB] = true;
                        }
                        break;
                    case EInterface.EtherCAT:
                        if (AddEtherCATFilter)
                        {
                            OptionFilter[EOption.EtherCAT] = true;
                        }
                        break;
                    case EInterface.Modbus:
                        if (AddModbusFilter)
                        {
                            OptionFilter[EOption.Modbus] = true;
                        }
                        break;
                    case EInterface.GPIB:
                        if (AddIEEEFilter)
                        {
                            OptionFilter[EOption.IEEE] = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Each true argument sets its option and appends a new product object. Calling again with
        /// true appends another; GetRSBaudRateArray still returns each rate once because it
        /// collects them in a set.
        /// </summary>
        public void SetSeriesOpt(bool AddGenesysFilter, bool AddGenesysPlusFilter, bool AddZPlusFilter)
        {
            if (AddGenesysFilter)
            {
                OptionFilter[EOption.Genesys] = AddGenesysFilter;
                ProductFilter.Add(new GenesysProduct());
            }

            if (AddGenesysPlusFilter)
            {
                OptionFilter[EOption.GenesysPlus] = AddGenesysPlusFilter;
                ProductFilter.Add(new GenesysPlusDCProduct());
            }

            if (AddZPlusFilter)
            {
                OptionFilter[EOption.ZPlus] = AddZPlusFilter;
                ProductFilter.Add(new ZPlusProduct());
            }
        }

        /// <summary>
        /// Only true values are written, so a false argument never clears an earlier setting; ARP
        /// stays off when its argument is omitted.
        /// </summary>
        public void SetDiscoverDevicesOpt(bool IsmDNSDiscovery, bool IsVXIDiscovery, bool IsARPDiscovery = false)
        {
            if (IsmDNSDiscovery)
            {
                OptionFilter[EOption.mDNS] = IsmDNSDiscovery;
            }

            if (IsVXIDiscovery)
            {
                OptionFilter[EOption.VXI] = IsVXIDiscovery;
            }

            if (IsARPDiscovery)
            {
                OptionFilter[EOption.ARP] = IsARPDiscovery;
            }
        }

        /// <summary>
        /// Values outside 0 to 31 are ignored and the previous limit stays; for example,
        /// SetMaxAddressOpt(40) leaves the maximum at 31.
        /// </summary>
        public void SetMaxAddressOpt(int Address)
        {
            if (Address >= MinAddress && Address <= MaxAddress)
            {
                _iMaxAddress = Address;
            }
        }

        public void SetMinAddressOpt(int Address)
        {
            if (Address >= MinAddress && Address <= MaxAddress)
            {
                _iMinAddress = Address;
            }
        }

        /// <summary>
        /// Unlike the other setters, this assigns all four flags directly, so a false here clears
        /// an earlier true.
        /// </summary>
        public void SetLanguageOpt(bool IsSCPIFilter, bool IsGENFilter, bool RegistersFilter, bool SDOPDOFilter)
        {
            OptionFilter[EOption.SCPI] = IsSCPIFilter;
            OptionFilter[EOption.GEN] = IsGENFilter;
            OptionFilter[EOption.Registers] = RegistersFilter;
            OptionFilter[EOption.SDOPDO] = SDOPDOFilter;
        }

        /// <summary>
        /// Lists every known rate, highest first, whatever the window or the chosen series.
        /// </summary>
        public int[] GetAllBaudRateArray()
        {
            List<int> ListArray = new List<int>();

            foreach (var Baudrate in AllBaudRates)
            {
                ListArray.Add((int)Baudrate);
            }

            ListArray = ListArray.OrderByDescending(x => x).ToList();
            return ListArray.ToArray();
        }

        /// <summary>
        /// Merges the RS rates of the chosen products, skipping any product that returns null, and
        /// keeps the rates inside the window. It returns them ascending without duplicates.
        /// Example: products giving {9600, 19200} and {19200, 115200} with a window of 9600 to
        /// 57600 yield [9600, 19200]. With no series selected, the result is empty.
        /// </summary>
        public IEnumerable<int> GetRSBaudRateArray()
        {
            HashSet<int> Baudrates = new HashSet<int>();

            foreach (ISeries Product in ProductFilter)
            {
                IEnumerable<int> ProductBaudrates = Product.GetRSBaudRates();
                if (ProductBaudrates != null)
                    foreach (int Baudrate in ProductBaudrates)
                    {
                        if (Baudrate >= _iLowBaudRate && Baudrate <= _iHighBaudRate)
                        {
                            Baudrates.Add(Baudrate);
                        }
                    }
            }

            return Baudrates.OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Returns each address from min to max inclusive; min 5 and max 7 give [5, 6, 7]. If min
        /// is above max, the loop never runs and the list is empty.
        /// </summary>
        public IEnumerable<int> GetAddressArray()
        {
            List<int> AddressList = new List<int>();

            for (int i = _iMinAddress; i <= _iMaxAddress; i++)
            {
                AddressList.Add(i);
            }

            return AddressList;
        }

        /// <summary>
        /// Each query reads the one flag that the setters above control.
        /// </summary>
        public bool IsLANOptEnable() => OptionFilter[EOption.LAN];

        public bool IsUSBOptEnable() => OptionFilter[EOption.USB];

        public bool IsEtherCATOptEnable() => OptionFilter[EOption.EtherCAT];

        public bool IsModbusOptEnable() => OptionFilter[EOption.Modbus];

        public bool IsIEEEOptEnable() => OptionFilter[EOption.IEEE];

        public bool IsRSOptEnable() => OptionFilter[EOption.RS];

        public bool IsGenesysOptEnable() => OptionFilter[EOption.Genesys];

        public bool IsGenesysPlusOptEnable() => OptionFilter[EOption.GenesysPlus];

        public bool IsZPlusOptEnable() => OptionFilter[EOption.ZPlus];

        public bool IsVXIOptEnable() => OptionFilter[EOption.VXI];

        public bool IsARPOptEnable() => OptionFilter[EOption.ARP];

        public bool IsmDNSOptEnable() => OptionFilter[EOption.mDNS];

        public bool IsSCPIOptEnable() => OptionFilter[EOption.SCPI];

        public bool IsGENOptEnable() => OptionFilter[EOption.GEN];

        public bool IsRegistersOptEnable() => OptionFilter[EOption.Registers];

        public bool IsSDOPDOOptEnable() => OptionFilter[EOption.SDOPDO];
    }
}
