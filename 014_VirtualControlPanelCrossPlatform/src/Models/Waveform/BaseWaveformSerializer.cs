/*
 * Shared file-extension and separator constants for waveform serializers, plus a comma column
 * splitter and an optional counter that derived classes can read.
 */
namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    internal abstract class BaseWaveformSerializer
    {
        public const string TXTExtension = ".txt";
        public const string CSVExtension = ".csv";
        public const string EXCELNewExtension = ".xlsx";
        public const string EXCELOldExtension = ".xls";
        public const string PairSeparator = ",";
        public const string PropertySeparator = ";";

        protected readonly char ExcelColumnSpliter = ',';
        protected int? DefaultCounter;
    }
}
