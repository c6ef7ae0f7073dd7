/*
 * Describes an 8-bit status byte for Genesys SCPI units by registering four named flags on the
 * Register base: SYS at shift 2, QUE at 3, ESB at 5 and OPR at 7. Shifts 0, 1, 4 and 6 get no name
 * here.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI
{
    public class GenesysSCPIByteRegister : Register
    {
        private const int Size = 8;

        private const int SYSIndexShiftBits = 2;

        private const int QUEIndexShiftBits = 3;

        private const int ESBIndexShiftBits = 5;

        private const int OPRIndexShiftBits = 7;


        private const string SYSFlagName = "SYS";

        private const string QUEFlagName = "QUE";

        private const string ESBFlagName = "ESB";

        private const string OPRFlagName = "OPR";

        public GenesysSCPIByteRegister() : base(Size)
        {
            AddAddress(SYSIndexShiftBits, SYSFlagName);
            AddAddress(QUEIndexShiftBits, QUEFlagName);
            AddAddress(ESBIndexShiftBits, ESBFlagName);
            AddAddress(OPRIndexShiftBits, OPRFlagName);
        }
    }
}
