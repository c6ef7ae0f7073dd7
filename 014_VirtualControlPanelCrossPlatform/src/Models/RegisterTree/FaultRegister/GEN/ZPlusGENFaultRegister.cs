/*
 * Describes an eight-bit fault register that is read from hexadecimal text. Its constructor gives
 * Size to the Register base and adds seven flags with AddAddress, each carrying a bit index, a
 * name and an ErrorQueueResolver value. The layout matches GenesysGENFaultRegister for bits 1 to
 * 6, but it puts INT, paired with INT_ILCError, at bit 7, where that class has ENA.
 * InterpretRegister parses the reply as hex and yields InvalidateValue when it cannot.
 */
using System.Globalization;
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN
{
    public class ZPlusGENFaultRegister : Register
    {
        #region constructors

        public ZPlusGENFaultRegister()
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
        }

        #endregion

        #region methods

        /// <summary>
        /// A reply of "80" gives 0x80 = 128, with only bit 7 set, which is the INT position;
        /// surrounding whitespace is accepted by the hex style, so " 80 " parses the same, while
        /// "G0" fails.
        /// </summary>
        protected override int InterpretRegister(string register)
        {
            // A reply that is not hexadecimal gives the parse-failure marker.
            return int.TryParse(register, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int value) ? value : InvalidateValue;

        }
        #endregion
        #region initializer

        private const int Size = 8;

        #region Indexi bitova

        private const int ACIndexShiftBits = 0x1;

        private const int OTPIndexShiftBits = 0x2;

        private const int FLDIndexShiftBits = 0x3;

        private const int OVPIndexShiftBits = 0x4;

        private const int SOIndexShiftBits = 0x5;

        private const int OFFIndexShiftBits = 0x6;

        private const int INTIndexShiftBits = 0x7;

        #endregion
        #region Flag Names

        private const string ACFlagName = "AC";

        private const string OTPFlagName = "OTP";

        private const string FLDFlagName = "FLD";

        private const string OVPFlagName = "OVP";

        private const string SOFlagName = "SO";

        private const string OFFFlagName = "OFF";

        private const string INTFlagName = "INT";

        #endregion
        #endregion
    }
}
