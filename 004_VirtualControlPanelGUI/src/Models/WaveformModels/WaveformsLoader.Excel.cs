using System;
using System.Collections.Generic;
using System.Linq;
using FenleVik.CoreHelpers.Excel;

namespace VirtualControlPanel.GUI.Models.WaveformModels
{
    /// <summary>The Excel import of WaveformsLoader.</summary>
    internal partial class WaveformsLoader
    {
        /// <summary>
        /// Reads the sheet row by row under the rules of GetCSVFileRows: cells pair up as key and
        /// value, a row with an odd cell count stays empty, a row whose cells are all blank is
        /// skipped, pairs with a blank key or value are skipped, and any failure gives null.
        /// </summary>
        private IEnumerable<IEnumerable<KeyValuePair<string, string>>> GetEXCELFileRows(string Path)
        {
            try
            {
                List<IEnumerable<KeyValuePair<string, string>>> fileRows = new List<IEnumerable<KeyValuePair<string, string>>>();
                foreach (List<string> cells in ExcelFile.ReadRows(Path))
                {
                    if (cells.All(string.IsNullOrWhiteSpace))
                    {
                        continue;
                    }
                    Dictionary<string, string> data = new Dictionary<string, string>();
                    if (cells.Count > 0 && cells.Count % 2 == 0)
                    {
                        for (int i = 0; i < cells.Count; i += 2)
                        {
                            string key = cells[i];
                            string value = cells[i + 1];
                            if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(value))
                            {
                                data.Add(key, value);
                            }
                        }
                    }
                    fileRows.Add(data);
                }
                return fileRows;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
