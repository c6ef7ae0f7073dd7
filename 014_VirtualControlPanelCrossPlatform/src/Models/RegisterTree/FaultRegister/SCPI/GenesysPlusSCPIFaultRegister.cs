/*
 * Describes a sixteen-bit fault register in which every bit from 1 through 15 is named. The
 * constructor passes Size to the Register base and then makes fifteen AddAddress calls, each
 * binding a bit index, a flag name and the value from the matching ErrorQueueResolver method.
 * There is no InterpretRegister override, so turning the reply into a number is the base class's
 * job, unlike the GEN fault registers, which parse hexadecimal themselves. Bit 0 is the only
 * position left unnamed.
 */
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI
{
    public class GenesysPlusSCPIFaultRegister : Register
    {
        #region constructors

        /// <summary>
        /// Every index here is below Size = 16, and each of the fifteen calls uses a distinct
        /// position, so no two flags share a bit.
        /// </summary>
        public GenesysPlusSCPIFaultRegister()
            : base(Size)
        {
            //Fault
            
            AddAddress(ACIndexShiftBits, ACFlagName, ErrorQueueResolver.ACError());
            AddAddress(OTPIndexShiftBits, OTPFlagName, ErrorQueueResolver.OTPError());
            AddAddress(FLDIndexShiftBits, FLDFlagName, ErrorQueueResolver.FLDError());
            AddAddress(OVPIndexShiftBits, OVPFlagName, ErrorQueueResolver.OVPError());
            AddAddress(SOIndexShiftBits, SOFlagName, ErrorQueueResolver.SOError());
            AddAddress(OFFIndexShiftBits, OFFFlagName, ErrorQueueResolver.OFFError());
            AddAddress(ILCIndexShiftBits, ILCFlagName, ErrorQueueResolver.INT_ILCError());
            AddAddress(ENAIndexShiftBits, ENAFlagName, ErrorQueueResolver.ENAError());
            AddAddress(UVPIndexShiftBits, UVPFlagName, ErrorQueueResolver.UVPError());
            AddAddress(PACKIndexShiftBits, PACKFlagName, ErrorQueueResolver.PACKError());
            AddAddress(GERRIndexShiftBits, GERRFlagName, ErrorQueueResolver.GERRError());
            AddAddress(PERRIndexShiftBits, PERRFlagName, ErrorQueueResolver.PERRError());
            AddAddress(PWSIndexShiftBits, PWSFlagName, ErrorQueueResolver.PWSError());
            AddAddress(POFFIndexShiftBits, POFFFlagName, ErrorQueueResolver.POFFError());
            AddAddress(CWTIndexShiftBits, CWTFlagName, ErrorQueueResolver.CWTError());
        }
        #endregion

        #region initializer

        private const int Size = 16;

        #region Indexi bitova

        /// <summary>
        /// Counting starts at 1, not 0, so bit 0 of the value is not tied to any flag.
        /// </summary>
        private const int ACIndexShiftBits = 0x1;

        private const int OTPIndexShiftBits = 0x2;

        private const int FLDIndexShiftBits = 0x3;

        private const int OVPIndexShiftBits = 0x4;

        private const int SOIndexShiftBits = 0x5;

        private const int OFFIndexShiftBits = 0x6;

        private const int ILCIndexShiftBits = 0x7;

        private const int ENAIndexShiftBits = 0x8;

        private const int UVPIndexShiftBits = 0x9;

        /// <summary>
        /// PACK through CWT occupy bits 10 to 15; apart from POFF, GenesysPlusGENFaultRegister
        /// leaves these positions unnamed.
        /// </summary>
        private const int PACKIndexShiftBits = 0xA;

        private const int GERRIndexShiftBits = 0xB;

        private const int PERRIndexShiftBits = 0xC;

        private const int PWSIndexShiftBits = 0xD;

        private const int POFFIndexShiftBits = 0xE;

        /// <summary>
        /// CWT at bit 15 (0xF) is the top bit of a 16-bit register, the 0x8000 place in the value.
        /// </summary>
        private const int CWTIndexShiftBits = 0xF;

        #endregion
        #region Flag Names

        private const string ACFlagName = "AC";

        private const string OTPFlagName = "OTP";

        private const string FLDFlagName = "FLD";

        private const string OVPFlagName = "OVP";

        private const string SOFlagName = "SO";

        private const string OFFFlagName = "OFF";

        private const string ILCFlagName = "ILC";

        private const string ENAFlagName = "ENA";

        private const string UVPFlagName = "UVP";

        private const string PACKFlagName = "PACK";

        private const string GERRFlagName = "GERR";

        private const string PERRFlagName = "PERR";

        private const string PWSFlagName = "PWS";

        private const string POFFFlagName = "POFF";

        private const string CWTFlagName = "CWT";
        #endregion
        #endregion
    }
}
