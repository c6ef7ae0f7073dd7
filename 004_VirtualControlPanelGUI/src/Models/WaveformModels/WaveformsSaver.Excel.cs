using System;
using System.Collections.Generic;
using System.Linq;
using FenleVik.CoreHelpers.Excel;
using VirtualControlPanel.GUI.Helpers;

namespace VirtualControlPanel.GUI.Models.WaveformModels
{
    /// <summary>The Excel export of WaveformsSaver.</summary>
    internal partial class WaveformsSaver
    {
        /// <summary>
        /// One sheet row per waveform row, with the cells key, value, key, value: the CSV layout
        /// that WaveformsLoader.GetEXCELFileRows reads back. Failures are logged and give false,
        /// as in CreateTXTFile.
        /// </summary>
        private bool CreateEXCELFile(string Path, IEnumerable<IEnumerable<KeyValuePair<string, string>>> Waveforms)
        {
            try
            {
                ExcelFile.WriteRows(Path, Waveforms.Select(row => row.SelectMany(pair => new[] { pair.Key, pair.Value })));
                return true;
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex.Message);
                return false;
            }
        }
    }
}
