/*
 * Describes a sixteen-bit fault register with eleven named flags. The constructor hands Size to
 * the Register base and registers each flag through AddAddress with a bit index, a name and an
 * ErrorQueueResolver value, apart from ICOM, which receives null. Without an InterpretRegister
 * override, the base class decodes the reply. The named positions are 1 to 7 and 10 to 13; bits 0,
 * 8, 9, 14 and 15 are unused.
 */
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI
{
    public class ZPlusSCPIFaultRegister : Register
    {
        #region constructors

        public ZPlusSCPIFaultRegister()
            : base(Size)
        {
            //Fault
            AddAddress(ACIndexShiftBits, ACFlagName, ErrorQueueResolver.ACError());
            AddAddress(OTPIndexShiftBits, OTPFlagName, ErrorQueueResolver.OTPError());
            AddAddress(FLDIndexShiftBits, FLDFlagName, ErrorQueueResolver.FLDError());
            AddAddress(OVPIndexShiftBits, OVPFlagName, ErrorQueueResolver.OVPError());
            AddAddress(SOIndexShiftBits, SOFlagName, ErrorQueueResolver.SOError());
            AddAddress(OFFIndexShiftBits, OFFFlagName, ErrorQueueResolver.OFFError());
            AddAddress(INTIndexShiftBits, INTFlagName, ErrorQueueResolver.INT_ILCError());
            AddAddress(INPOIndexShiftBits, INPOFlagName, ErrorQueueResolver.INPOError());
            AddAddress(INTOIndexShiftBits, INTOFlagName, ErrorQueueResolver.INTOError());
            AddAddress(ITMOIndexShiftBits, ITMOFlagName, ErrorQueueResolver.ITMOError());
            // ICOM alone gets null instead of an ErrorQueueResolver value, as it does in
            // GenesysSCPIFaultRegister.
            AddAddress(ICOMIndexShiftBits, ICOMFlagName, null);
           
        }
        #endregion

        #region initializer

        private const int Size = 16;

        #region Indexi bitova

        private const int ACIndexShiftBits = 0x1;

        private const int OTPIndexShiftBits = 0x2;

        private const int FLDIndexShiftBits = 0x3;

        private const int OVPIndexShiftBits = 0x4;

        private const int SOIndexShiftBits = 0x5;

        private const int OFFIndexShiftBits = 0x6;

        /// <summary>
        /// INT at bit 7 is paired with INT_ILCError, the same value given to ILC in the Genesys
        /// Plus fault registers.
        /// </summary>
        private const int INTIndexShiftBits = 0x7;

        /// <summary>
        /// INPO starts at bit 10 (0xA), two places later than in GenesysSCPIFaultRegister, where it
        /// is bit 8; the whole group of INPO, INTO, ITMO and ICOM is shifted up by two.
        /// </summary>
        private const int INPOIndexShiftBits = 0xA;

        private const int INTOIndexShiftBits = 0xB;

        private const int ITMOIndexShiftBits = 0xC;

        private const int ICOMIndexShiftBits = 0xD;

        #endregion
        #region Flag Names

        private const string ACFlagName = "AC";

        private const string OTPFlagName = "OTP";

        private const string FLDFlagName = "FLD";

        private const string OVPFlagName = "OVP";

        private const string SOFlagName = "SO";

        private const string OFFFlagName = "OFF";

        private const string INTFlagName = "INT";


        private const string INPOFlagName = "INPO";

        private const string INTOFlagName = "INTO";

        private const string ITMOFlagName = "ITMO";

        private const string ICOMFlagName = "ICOM";

        #endregion
        #endregion
    }
}
