/*
 * Describes a sixteen-bit status register in which all sixteen positions, 0 to 15, are named. The
 * constructor passes Size to the Register base and makes sixteen AddAddress calls, each binding
 * one bit index to one flag name with no ErrorQueueResolver value. There is no InterpretRegister
 * override, so the base class converts the reply to a number, whereas GenesysPlusGENStatusRegister
 * parses hexadecimal itself. The indices match that class, with TWI at 3 and SSA at 6 filling its
 * two gaps.
 */
namespace VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI
{
    public class GenesysPlusSCPIStatusRegister : Register
    {
        #region constructors

        /// <summary>
        /// There are sixteen calls for sixteen bits, and each index from 0 to 15 appears exactly
        /// once, so any further flag here would have to reuse a position that is already taken.
        /// </summary>
        public GenesysPlusSCPIStatusRegister()
            : base(Size)
        {
            //Condition
            AddAddress(CVIndexShiftBits, CVFlagName); //CV
            AddAddress(CCIndexShiftBits, CCFlagName); //CC
            AddAddress(NFLTIndexShiftBits, NFLTFlagName); //NFLT
            AddAddress(TWIIndexShiftBits, TWIFlagName); //TWI
            AddAddress(ASTIndexShiftBits, ASTFlagName); //AST
            AddAddress(FBEIndexShiftBits, FBEFlagName); //FBE
            AddAddress(SSAIndexShiftBits, SSAFlagName);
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

        #region initializer

        private const int Size = 16;

        #region Indexi bitova

        /// <summary>
        /// CV takes bit 0, the 0x0001 place of the value.
        /// </summary>
        private const int CVIndexShiftBits = 0;

        private const int CCIndexShiftBits = 0x1;

        private const int NFLTIndexShiftBits = 0x2;

        private const int TWIIndexShiftBits = 0x3;

        private const int ASTIndexShiftBits = 0x4;

        private const int FBEIndexShiftBits = 0x5;

        /// <summary>
        /// SSA takes bit 6, the position that the ZPlus status registers give to LSC.
        /// </summary>
        private const int SSAIndexShiftBits = 0x6;

        private const int LOCIndexShiftBits = 0x7;

        private const int UVPEIndexShiftBits = 0x8;

        private const int ILCIndexShiftBits = 0x9;

        private const int ENAIndexShiftBits = 0xA;

        private const int CFBIndexShiftBits = 0xB;

        private const int EVRIndexShiftBits = 0xC;

        private const int ECRIndexShiftBits = 0xD;

        private const int CPEIndexShiftBits = 0xE;

        /// <summary>
        /// CP at bit 15 is the 0x8000 place of the value, the top of Size = 16.
        /// </summary>
        private const int CPIndexShiftBits = 0xF;

        #endregion
        #region Flag Names

        private const string CVFlagName = "CV";

        private const string CCFlagName = "CC";

        private const string NFLTFlagName = "NFLT";

        private const string TWIFlagName = "TWI";

        private const string ASTFlagName = "AST";

        private const string FBEFlagName = "FBE";

        private const string SSAFlagName = "SSA";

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
