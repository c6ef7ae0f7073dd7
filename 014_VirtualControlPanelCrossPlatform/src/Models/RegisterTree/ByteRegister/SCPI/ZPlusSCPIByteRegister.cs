/*
 * Describes the 8-bit status byte for Z+ SCPI units by registering seven named flags on the
 * Register base, one for each shift from 0 to 7 except 1. It keeps the Genesys byte's SYS, QUE,
 * ESB and OPR shifts and adds BSY at 0, MAV at 4 and RQS at 6.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI
{
    public class ZPlusSCPIByteRegister : Register
    {
        private const int Size = 8;

        private const int BSYIndexShiftBits = 0;

        private const int SYSIndexShiftBits = 2;

        private const int QUEIndexShiftBits = 3;

        private const int MAVIndexShiftBits = 4;

        private const int ESBIndexShiftBits = 5;

        private const int RQSIndexShiftBits = 6;

        private const int OPRIndexShiftBits = 7;


        private const string BSYFlagName = "BSY";

        private const string SYSFlagName = "SYS";

        private const string QUEFlagName = "QUE";

        private const string MAVFlagName = "MAV";

        private const string ESBFlagName = "ESB";

        private const string RQSFlagName = "RQS";

        private const string OPRFlagName = "OPR";

        /// <summary>
        /// Flags are added in ascending shift order, and shift 1 is the only one of the eight left
        /// without a name.
        /// </summary>
        public ZPlusSCPIByteRegister() : base(Size)
        {
            AddAddress(BSYIndexShiftBits, BSYFlagName);
            AddAddress(SYSIndexShiftBits, SYSFlagName);
            AddAddress(QUEIndexShiftBits, QUEFlagName);
            AddAddress(MAVIndexShiftBits, MAVFlagName);
            AddAddress(ESBIndexShiftBits, ESBFlagName);
            AddAddress(RQSIndexShiftBits, RQSFlagName);
            AddAddress(OPRIndexShiftBits, OPRFlagName);
        }
    }
}
