/*
 * Describes an eight-bit register by passing its width to the Register base and then naming seven
 * of its bits, one AddAddress call per flag with a bit position and a short name. Bit 1 is left
 * without a name, so the seven calls cover position 0 and positions 2 through 7. Nothing here
 * overrides how the register's value is read, so that is left to the base class.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI
{
    public class GenesysPlusSCPIByteRegister : Register
    {
        #region constructors

        public GenesysPlusSCPIByteRegister()
            : base(Size)
        {
            AddAddress(BSYIndexShiftBits, BSYFlagName);
            AddAddress(SYSIndexShiftBits, SYSFlagName);
            AddAddress(QUEIndexShiftBits, QUEFlagName);
            AddAddress(MAVIndexShiftBits, MAVFlagName);
            AddAddress(ESBIndexShiftBits, ESBFlagName);
            AddAddress(RQSIndexShiftBits, RQSFlagName);
            AddAddress(OPRIndexShiftBits, OPRFlagName);
        }
        #endregion

        #region initializer

        /// <summary>
        /// Width handed to the base constructor; every bit index below stays under 8.
        /// </summary>
        private const int Size = 8;

        #region Indexi bitova

        private const int BSYIndexShiftBits = 0;

        private const int SYSIndexShiftBits = 0x2;

        private const int QUEIndexShiftBits = 0x3;

        private const int MAVIndexShiftBits = 0x4;

        private const int ESBIndexShiftBits = 0x5;

        private const int RQSIndexShiftBits = 0x6;

        private const int OPRIndexShiftBits = 0x7;

        #endregion
        #region Flag Names

        private const string BSYFlagName = "BSY";

        private const string SYSFlagName = "SYS";

        private const string QUEFlagName = "QUE";

        private const string MAVFlagName = "MAV";

        private const string ESBFlagName = "ESB";

        private const string RQSFlagName = "RQS";

        private const string OPRFlagName = "OPR";

        #endregion
        #endregion
    }
}
