/*
 * Describes a sixteen-bit status register by passing Size to the Register base and naming fourteen
 * bits with AddAddress, one bit index and flag name per call. Positions 0 to 9 and 11 to 14 are
 * named; bits 10 and 15 carry no flag. The indices and names are the same as in
 * ZPlusGENStatusRegister, but no InterpretRegister override appears here, so decoding the reply is
 * left to the base class instead of a hexadecimal parse.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI
{
    public class ZPlusSCPIStatusRegister : Register
    {
        #region constructors

        public ZPlusSCPIStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(TWIIndexShiftBits, TWIFlagName); //TWI
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FBEIndexShiftBits, FBEFlagName); //FBE
            // LSC takes bit 6, where GenesysPlusSCPIStatusRegister puts SSA.
            AddAddress(LSCIndexShiftBits, LSCFlagName);
            AddAddress(LOCIndexShiftBits, LOCFlagName); //LOC
            AddAddress(UVPEIndexShiftBits, UVPEFlagName); //UVPE
            AddAddress(ILCEIndexShiftBits, ILCEFlagName); //ILCE
            AddAddress(CFBMIndexShiftBits, CFBMFlagName); //CFBM
            AddAddress(AVPIndexShiftBits, AVPFlagName); //AVP
            AddAddress(ACPIndexShiftBits, ACPFlagName); //ACP
            AddAddress(DWEIndexShiftBits, DWEFlagName); //DWE
        }
        #endregion

        #region initializer

        private const int Size = 16;

        #region Indexi bitova

        private const int CVIndexShiftBits = 0;

        private const int CCIndexShiftBits = 0x1;

        private const int NFLTIndexShiftBits = 0x2;

        private const int TWIIndexShiftBits = 0x3;

        private const int ASTIndexShiftBits = 0x4;

        private const int FBEIndexShiftBits = 0x5;

        private const int LSCIndexShiftBits = 0x6;

        private const int LOCIndexShiftBits = 0x7;

        private const int UVPEIndexShiftBits = 0x8;

        private const int ILCEIndexShiftBits = 0x9;

        /// <summary>
        /// CFBM skips to bit 11 (0xB), so bit 10 is not tied to any flag.
        /// </summary>
        private const int CFBMIndexShiftBits = 0xB;

        private const int AVPIndexShiftBits = 0xC;

        private const int ACPIndexShiftBits = 0xD;

        /// <summary>
        /// DWE at bit 14 is the top named bit, the 0x4000 place, leaving bit 15 free within Size =
        /// 16.
        /// </summary>
        private const int DWEIndexShiftBits = 0xE;

        #endregion
        #region Flag Names

        private const string CVFlagName = "CV";

        private const string CCFlagName = "CC";

        private const string NFLTFlagName = "NFLT";

        private const string TWIFlagName = "TWI";

        private const string ASTFlagName = "AST";

        private const string FBEFlagName = "FBE";

        private const string LSCFlagName = "LSC";

        private const string LOCFlagName = "LOC";

        private const string UVPEFlagName = "UVPE";

        private const string ILCEFlagName = "ILCE";

        private const string CFBMFlagName = "CFBM";

        private const string AVPFlagName = "AVP";

        private const string ACPFlagName = "ACP";

        private const string DWEFlagName = "DWE";

        #endregion
        #endregion
    }
}
