/*
 * Describes an eight-bit status register by passing Size to the Register base and naming six bits
 * through AddAddress, one index and flag name per call. Bits 3 and 6 have no flag. With no
 * InterpretRegister override, the base class turns the reply into a value.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI
{
    public class GenesysSCPIStatusRegister : Register
    {
        #region constructors

        public GenesysSCPIStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FBEIndexShiftBits, FBEFlagName); //FBE
            AddAddress(LOCIndexShiftBits, LOCFlagName); //LOC
        }


        #endregion

        #region initializer

        private const int Size = 8;

        #region Indexi bitova

        private const int CVIndexShiftBits = 0;

        private const int CCIndexShiftBits = 0x1;

        private const int NFLTIndexShiftBits = 0x2;

        private const int ASTIndexShiftBits = 0x4;

        private const int FBEIndexShiftBits = 0x5;

        private const int LOCIndexShiftBits = 0x7;

        #endregion
        #region Flag Names

        /// <summary>
        /// Declaring CC before CV changes nothing; the indices passed to AddAddress keep CV at bit
        /// 0 and CC at bit 1.
        /// </summary>
        private const string CCFlagName = "CC";

        private const string CVFlagName = "CV";

        private const string NFLTFlagName = "NFLT";

        private const string ASTFlagName = "AST";

        private const string FBEFlagName = "FBE";

        private const string LOCFlagName = "LOC";

        #endregion
        #endregion
    }
}
