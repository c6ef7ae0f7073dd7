using System;
using System.Collections.Generic;
using System.Linq;
using FenleVik.CoreHelpers.Excel;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer
{
    /// <summary>The Excel import and export of the sequencer settings.</summary>
    internal abstract partial class BaseSequencerViewModel
    {
        /// <summary>
        /// One sheet row per property, key in the first cell and value in the second, as
        /// CreateCSVFile writes its two columns. An I/O failure gives false.
        /// </summary>
        private bool CreateEXCELFile(string Path, IEnumerable<KeyValuePair<string, string>> data)
        {
            try
            {
                ExcelFile.WriteRows(Path, data.Select(property => new[] { property.Key, property.Value }));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives each sheet row in the TXT "key value" form that GetCSVFileRows also returns: the
        /// first cell, a space, then the second. Null when the file cannot be read.
        /// </summary>
        private IEnumerable<string> GetEXCELFileRows(string Path)
        {
            try
            {
                return ExcelFile.ReadRows(Path)
                    .Select(cells => cells.Count > 1 ? cells[0] + RowSpliter[0] + cells[1] : string.Concat(cells))
                    .ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
