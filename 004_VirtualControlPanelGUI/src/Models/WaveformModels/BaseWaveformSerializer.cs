/*
 * Holds the shared settings for waveform serializers: the accepted file extensions (.txt, .csv,
 * .xlsx, .xls), the pair and property separators, an unset nullable counter and a comma column
 * separator.
 */
namespace VirtualControlPanel.GUI.Models.WaveformModels
{
    internal abstract class BaseWaveformSerializer
    {
        public const string TXTExtension = ".txt";
        public const string CSVExtension = ".csv";
        public const string EXCELNewExtension = ".xlsx";
        public const string EXCELOldExtension = ".xls";
        public const string PairSeparator = ",";
        public const string PropertySeparator = ";";
        protected int? DefaultCounter = null;
        protected readonly char ExcelColumnSpliter = ',';
    }
}
