/*
 * Describes an eight-bit event register by passing its width to the Register base and naming six
 * of its bits through AddAddress, each call pairing a bit index with a flag name. Bits 1 and 6 get
 * no name. The layout is identical to GenesysSCPIEventRegister and ZPlusSCPIEventRegister, so the
 * three stay aligned only if they are edited together.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.EventRegister.SCPI
{
    public class GenesysPlusSCPIEventRegister : Register
    {
        #region constructors

        public GenesysPlusSCPIEventRegister()
            : base(Size)
        {
            //Event
            AddAddress(OPCIndexShiftBits, OPCFlagName);
            AddAddress(QYEIndexShiftBits, QYEFlagName);
            AddAddress(DDEIndexShiftBits, DDEFlagName);
            AddAddress(EXEIndexShiftBits, EXEFlagName);
            AddAddress(CMEIndexShiftBits, CMEFlagName);
            AddAddress(PONIndexShiftBits, PONFlagName);
        }
        #endregion

        #region initializer

        private const int Size = 8;

        #region Indexi bitova

        private const int OPCIndexShiftBits = 0;

        private const int QYEIndexShiftBits = 0x2;

        private const int DDEIndexShiftBits = 0x3;

        private const int EXEIndexShiftBits = 0x4;

        private const int CMEIndexShiftBits = 0x5;

        /// <summary>
        /// PON jumps from bit 5 to bit 7, leaving bit 6 unnamed.
        /// </summary>
        private const int PONIndexShiftBits = 0x7;
 
        #endregion
        #region Flag Names

        private const string OPCFlagName = "OPC";

        private const string QYEFlagName = "QYE";

        private const string DDEFlagName = "DDE";

        private const string EXEFlagName = "EXE";

        private const string CMEFlagName = "CME";

        private const string PONFlagName = "PON";

        #endregion
        #endregion
    }
}
