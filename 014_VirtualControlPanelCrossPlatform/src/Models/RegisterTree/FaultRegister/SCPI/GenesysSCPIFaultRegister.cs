/*
 * Describes a sixteen-bit fault register with eleven named bits, 1 through 11. The constructor
 * gives Size to the Register base and calls AddAddress for each flag with a bit index, a flag name
 * and an ErrorQueueResolver value, except ICOM, which is given null as its third argument. No
 * parsing override is present, so the base class turns the reply into a value. Bits 0, 12, 13, 14
 * and 15 have no flag.
 */
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI
{
    public class GenesysSCPIFaultRegister : Register
    {
        #region constructors

        public GenesysSCPIFaultRegister()
            : base(Size)
        {
            //Fault
            AddAddress(ACIndexShiftBits, ACFlagName, ErrorQueueResolver.ACError());
            AddAddress(OTPIndexShiftBits, OTPFlagName, ErrorQueueResolver.OTPError());
            AddAddress(FLDIndexShiftBits, FLDFlagName, ErrorQueueResolver.FLDError());
            AddAddress(OVPIndexShiftBits, OVPFlagName, ErrorQueueResolver.OVPError());
            AddAddress(SOIndexShiftBits, SOFlagName, ErrorQueueResolver.SOError());
            AddAddress(OFFIndexShiftBits, OFFFlagName, ErrorQueueResolver.OFFError());
            AddAddress(ENAIndexShiftBits, ENAFlagName, ErrorQueueResolver.ENAError());
            AddAddress(INPOIndexShiftBits, INPOFlagName, ErrorQueueResolver.INPOError());
            AddAddress(INTOIndexShiftBits, INTOFlagName, ErrorQueueResolver.INTOError());
            AddAddress(ITMOIndexShiftBits, ITMOFlagName, ErrorQueueResolver.ITMOError());
            // ICOM is the only flag in this class registered without an ErrorQueueResolver value;
            // ZPlusSCPIFaultRegister does the same for its ICOM.
            AddAddress(ICOMIndexShiftBits, ICOMFlagName, null); 
        }
        #endregion

        #region initializer

        private const int Size = 16;

        #region Indexi bitova

        /// <summary>
        /// Bits 1 to 7 follow the order used in GenesysGENFaultRegister, with ENA at 7; INPO, INTO,
        /// ITMO and ICOM continue at bits 8 to 11.
        /// </summary>
        private const int ACIndexShiftBits = 0x1;

        private const int OTPIndexShiftBits = 0x2;

        private const int FLDIndexShiftBits = 0x3;

        private const int OVPIndexShiftBits = 0x4;

        private const int SOIndexShiftBits = 0x5;

        private const int OFFIndexShiftBits = 0x6;

        private const int ENAIndexShiftBits = 0x7;

        private const int INPOIndexShiftBits = 0x8;

        private const int INTOIndexShiftBits = 0x9;

        private const int ITMOIndexShiftBits = 0xA;

        private const int ICOMIndexShiftBits = 0xB;

        #endregion
        #region Flag Names

        private const string ACFlagName = "AC";

        private const string OTPFlagName = "OTP";

        private const string FLDFlagName = "FLD";

        private const string OVPFlagName = "OVP";

        private const string SOFlagName = "SO";

        private const string OFFFlagName = "OFF";

        private const string ENAFlagName = "ENA";

        private const string INPOFlagName = "INPO";

        private const string INTOFlagName = "INTO";

        private const string ITMOFlagName = "ITMO";

        private const string ICOMFlagName = "ICOM";

        #endregion
        #endregion
    }
}
