/*
 * Describes a sixteen-bit fault register whose reply is read as hexadecimal text. The constructor
 * gives Size to the Register base and registers ten flags through AddAddress, each with a bit
 * index, a name and an ErrorQueueResolver value; ILC receives the same INT_ILCError value that
 * ZPlusGENFaultRegister gives to INT. InterpretRegister parses the reply as hex into an int and
 * returns InvalidateValue on failure. The named bits are 1 through 9 and 14; bits 0, 10 to 13 and
 * 15 carry no flag.
 */
using System.Globalization;
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN
{
    public class GenesysPlusGENFaultRegister : Register
    {
        #region constructors

        public GenesysPlusGENFaultRegister()
            : base(Size)
        {
            //Fault
            AddAddress(ACIndexShiftBits, ACFlagName, ErrorQueueResolver.ACError());
            AddAddress(OTPIndexShiftBits, OTPFlagName, ErrorQueueResolver.OTPError());
            AddAddress(FLDIndexShiftBits, FLDFlagName, ErrorQueueResolver.FLDError());
            AddAddress(OVPIndexShiftBits, OVPFlagName, ErrorQueueResolver.OVPError());
            AddAddress(SOIndexShiftBits, SOFlagName, ErrorQueueResolver.SOError());
            AddAddress(OFFIndexShiftBits, OFFFlagName, ErrorQueueResolver.OFFError());
            AddAddress(ILCIndexShiftBits, ILCFlagName,ErrorQueueResolver.INT_ILCError());
            AddAddress(ENAIndexShiftBits, ENAFlagName, ErrorQueueResolver.ENAError());
            AddAddress(UVPIndexShiftBits, UVPFlagName, ErrorQueueResolver.UVPError());
           
            AddAddress(POFFIndexShiftBits, POFFFlagName, ErrorQueueResolver.POFFError());

        }
        #endregion

        #region methods

        /// <summary>
        /// Because Size is 16, a reply of four hex digits covers the whole register: "4002" parses
        /// to 0x4002 = 16386, with bits 14 and 1 set, which are the POFF and AC positions.
        /// </summary>
        protected override int InterpretRegister(string register)
        {
            // A reply that is not hexadecimal gives the parse-failure marker.
            return int.TryParse(register, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int value) ? value : InvalidateValue;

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

        private const int ILCIndexShiftBits = 0x7;

        private const int ENAIndexShiftBits = 0x8;

        private const int UVPIndexShiftBits = 0x9;
      

        /// <summary>
        /// POFF sits at bit 14 (0xE), well past UVP at bit 9, so the positions between them stay
        /// unnamed.
        /// </summary>
        private const int POFFIndexShiftBits = 0xE;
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


        private const string POFFFlagName = "POFF";

        #endregion
        #endregion
    }
}
