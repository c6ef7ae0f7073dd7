/*
 * Builds the same six-flag, eight-bit event register layout as the two Genesys SCPI event classes,
 * handing Size to the Register base and calling AddAddress once per flag with its bit index and
 * name. Bits 1 and 6 stay unnamed. Nothing here overrides how the register text is read, so the
 * base class decides that.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.EventRegister.SCPI
{
    public class ZPlusSCPIEventRegister : Register
    {
        #region constructors

        public ZPlusSCPIEventRegister()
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
        /// Bit 7 is the highest position that fits within Size = 8.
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
