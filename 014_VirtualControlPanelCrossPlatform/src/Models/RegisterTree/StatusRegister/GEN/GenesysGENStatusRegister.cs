/*
 * Describes an eight-bit status register that is read from hexadecimal text. The constructor
 * passes Size to the Register base and names seven bits through AddAddress, one index and one name
 * per call, without the ErrorQueueResolver values that the fault registers pass. InterpretRegister
 * parses the reply as hex into an int and returns InvalidateValue when that fails. Bit 6 is the
 * only unnamed position.
 */
using System.Globalization;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN
{
    public class GenesysGENStatusRegister : Register
    {
        #region constructors

        public GenesysGENStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(FLTIndexShiftBits, FLTFlagName); //FLT
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FDEIndexShiftBits, FDEFlagName); //FDE
            AddAddress(LCLIndexShiftBits, LCLFlagName); //LCL
        }
        #endregion

        #region methods

        /// <summary>
        /// For example, "09" parses to 9, with bits 0 and 3 set, the CV and FLT positions; eight
        /// hex digits such as "FFFFFFFF" still fit in an int and parse to -1, while a longer
        /// significant value fails.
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
        private const int CVIndexShiftBits = 0;

        private const int CCIndexShiftBits = 0x1;

        private const int NFLTIndexShiftBits = 0x2;

        private const int FLTIndexShiftBits = 0x3;

        private const int ASTIndexShiftBits = 0x4;

        private const int FDEIndexShiftBits = 0x5;

        private const int LCLIndexShiftBits = 0x7;

        #endregion
        #region Flag Names

        /// <summary>
        /// Declaring CC before CV has no effect; the indices passed to AddAddress put CV at bit 0.
        /// </summary>
        private const string CCFlagName = "CC";

        private const string CVFlagName = "CV";

        private const string NFLTFlagName = "NFLT";

        private const string FLTFlagName = "FLT";

        private const string ASTFlagName = "AST";

        private const string FDEFlagName = "FDE";
        private const string LCLFlagName = "LCL";

        #endregion
        #endregion
    }
}
