/*
 * Describes a sixteen-bit status register that is read from hexadecimal text. The constructor
 * gives Size to the Register base and names fourteen bits through AddAddress, one bit index and
 * flag name per call. InterpretRegister parses the reply as hex into an int and returns
 * InvalidateValue on failure. The named positions are 0 to 9 and 11 to 14; bits 10 and 15 have no
 * flag. ZPlusSCPIStatusRegister carries identical indices and names.
 */
using System.Globalization;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN
{
    public class ZPlusGENStatusRegister : Register
    {
        #region constructors

        public ZPlusGENStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(TWIIndexShiftBits, TWIFlagName); //TWI
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FBEIndexShiftBits, FBEFlagName); //FBE
            // LSC fills bit 6, which the Genesys GEN status registers leave unnamed.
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

        #region methods

        /// <summary>
        /// For example, "4000" parses to 0x4000 = 16384, with only bit 14 set, the DWE position; a
        /// reply of "0x4000" fails because the hex style accepts no prefix.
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
        /// CFBM is at bit 11 (0xB), leaving bit 10 unnamed between ILCE and CFBM.
        /// </summary>
        private const int CFBMIndexShiftBits = 0xB;

        private const int AVPIndexShiftBits = 0xC;

        private const int ACPIndexShiftBits = 0xD;

        /// <summary>
        /// DWE at bit 14 is the highest named bit; bit 15 stays free within Size = 16.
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
