/*
 * Describes an eight-bit fault register whose replies arrive as hexadecimal text. The constructor
 * hands the width to the Register base and calls AddAddress for seven flags, each with its bit
 * index, a name and the value returned by the matching ErrorQueueResolver method.
 * InterpretRegister turns the raw reply into an int by parsing it as hex, and falls back to
 * InvalidateValue when parsing fails. Bit 0 is never named; positions 1 through 7 each carry one
 * flag.
 */
using System.Globalization;
using VirtualControlPanel.CrossPlatform.Helpers;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN
{
    public class GenesysGENFaultRegister : Register
    {
        #region constructors

        public GenesysGENFaultRegister()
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
        }
        #endregion

        #region methods

        /// <summary>
        /// For example, "12" parses to 0x12 = 18, whose set bits 1 and 4 are the positions given to
        /// AC and OVP; a "0x" prefix or an empty string makes TryParse fail.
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

        private const int ENAIndexShiftBits = 0x7;

        #endregion
        #region Flag Names

        private const string ACFlagName = "AC";

        private const string OTPFlagName = "OTP";

        private const string FLDFlagName = "FLD";

        private const string OVPFlagName = "OVP";

        private const string SOFlagName = "SO";

        private const string OFFFlagName = "OFF";

        private const string ENAFlagName = "ENA";

        #endregion
        #endregion
    }

}
