/*
 * Describes a sixteen-bit status register whose reply arrives as hexadecimal text. The constructor
 * hands Size to the Register base and names fourteen bits with AddAddress, one index and flag name
 * per call. InterpretRegister parses the reply as hex and returns InvalidateValue when it cannot
 * be read. Bits 3 and 6 have no flag, while bits 8 to 15 are all named.
 * GenesysPlusSCPIStatusRegister uses the same positions but also names bits 3 and 6, as TWI and
 * SSA.
 */
using System.Globalization;

namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN
{
    public class GenesysPlusGENStatusRegister : Register
    {
        #region constructors

        public GenesysPlusGENStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FBEIndexShiftBits, FBEFlagName); //FBE
            AddAddress(LOCIndexShiftBits, LOCFlagName); //LOC
            AddAddress(UVPEIndexShiftBits, UVPEFlagName); //UVPE
            AddAddress(ILCIndexShiftBits, ILCFlagName); //ILC 
            AddAddress(ENAIndexShiftBits, ENAFlagName); //ENA
            AddAddress(CFBIndexShiftBits, CFBFlagName); //CFB
            AddAddress(EVRIndexShiftBits, EVRFlagName); //EVR
            AddAddress(ECRIndexShiftBits, ECRFlagName); //ECR
            AddAddress(CPEIndexShiftBits, CPEFlagName); //CPE
            AddAddress(CPIndexShiftBits, CPFlagName); //CP
        }
        #endregion

        #region methods

        /// <summary>
        /// A four-digit reply covers all sixteen bits: "8001" parses to 0x8001 = 32769, with bits
        /// 15 and 0 set, the CP and CV positions; an empty reply fails and yields InvalidateValue.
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

        /// <summary>
        /// AST is at bit 4 because bit 3 is skipped here, whereas GenesysGENStatusRegister places
        /// FLT at bit 3.
        /// </summary>
        private const int ASTIndexShiftBits = 0x4;

        private const int FBEIndexShiftBits = 0x5;

        private const int LOCIndexShiftBits = 0x7;

        private const int UVPEIndexShiftBits = 0x8;

        private const int ILCIndexShiftBits = 0x9;

        /// <summary>
        /// This status ENA sits at position 10, which differs from the ENA flag at bit 8 in
        /// GenesysPlusGENFaultRegister.
        /// </summary>
        private const int ENAIndexShiftBits = 0xA;

        private const int CFBIndexShiftBits = 0xB;

        private const int EVRIndexShiftBits = 0xC;

        private const int ECRIndexShiftBits = 0xD;

        private const int CPEIndexShiftBits = 0xE;

        private const int CPIndexShiftBits = 0xF;

        #endregion
        #region Flag Names

        private const string CVFlagName = "CV";

        private const string CCFlagName = "CC";

        private const string NFLTFlagName = "NFLT";

        private const string ASTFlagName = "AST";

        private const string FBEFlagName = "FBE";

        private const string LOCFlagName = "LOC";

        private const string UVPEFlagName = "UVPE";

        private const string ILCFlagName = "ILC";

        private const string ENAFlagName = "ENA";
        private const string CFBFlagName = "CFB";

        private const string EVRFlagName = "EVR";

        private const string ECRFlagName = "ECR";

        private const string CPEFlagName = "CPE";

        private const string CPFlagName = "CP";

        #endregion
        #endregion
    }
}
