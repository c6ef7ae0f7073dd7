/*
 * Reads a saved waveform file (TXT, CSV or Excel) into waveform functions and run settings. Each
 * Load method first turns the file into rows, each row a list of key/value pairs.
 * CreateWaveformStructure then finds the waveform mode and sets the shared
 * ChartWaveformCreator.Rated from the unit's rated voltage or current. It then sorts every row
 * into a waveform function, a counter, or an auto-repeat, start-on or end-off setting. Results are
 * exposed through the public properties, which keep their earlier values when no mode row is
 * found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenleVik.CoreHelpers.Excel;
using FenleVik.CoreHelpers.Files;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Exceptions;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.GUI.Helpers;

namespace VirtualControlPanel.GUI.Models.WaveformModels
{
    internal partial class WaveformsLoader : BaseWaveformSerializer
    {
        #region Global Variables
        /// <summary>
        /// the char that used as a sperator between different properties
        /// </summary>
        private char PropertySeparator;

        /// <summary>
        /// the char that used as a sperator between the key and the value
        /// </summary>
        private char PairSeparator;
        /// <summary>
        /// unit under test Rated Voltage
        /// </summary>
        private double RatedVoltage;
        /// <summary>
        /// unit under test Rated Current
        /// </summary>
        private double RatedCurrent;
        #endregion Global Variables

        #region Constructors
        public WaveformsLoader(double RatedVoltage, double RatedCurrent)
        {
            // In TXT rows, ';' separates properties and ',' separates each key from its value. CSV
            // rows use ',' for both, with keys and values alternating. WaveformsSaver writes both
            // layouts.
            PropertySeparator = ";".ElementAt(0);
            PairSeparator = ",".ElementAt(0);
            this.RatedVoltage = RatedVoltage;
            this.RatedCurrent = RatedCurrent;

            // Null means the file did not set that option, so callers can tell an absent setting
            // from false or from an empty counter.
            Counter = null;
            AutoRepeat = null;
            StartWithOutputOn = null;
            EndWithOutputOff = null;
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Stays null on a new loader until a load finds a mode row.
        /// </summary>
        public IEnumerable<IWaveformFunction> WaveformFunctions { get; private set; }
        public string Counter { get; private set; }
        public bool? AutoRepeat { get; private set; }
        public bool? StartWithOutputOn { get; private set; }
        public bool? EndWithOutputOff { get; private set; }

        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Settings are not reset between loads: if a later file on the same instance has no
        /// counter row, it keeps the counter from the earlier load.
        /// </summary>
        public void LoadTXTWaveform(string Path)
        {
            IEnumerable<IEnumerable<KeyValuePair<string, string>>> fileRows = GetTXTFileRows(Path);
            CreateWaveformStructure(fileRows);
        }
        public void LoadCSVWaveform(string Path)
        {
            IEnumerable<IEnumerable<KeyValuePair<string, string>>> fileRows = GetCSVFileRows(Path);
            CreateWaveformStructure(fileRows);
        }
        public void LoadEXCELWaveform(string Path)
        {
            // Excel rows come from GetEXCELFileRows and then take the same CreateWaveformStructure
            // path as TXT and CSV rows.
            IEnumerable<IEnumerable<KeyValuePair<string, string>>> fileRows = GetEXCELFileRows(Path);
            CreateWaveformStructure(fileRows);
        }
        #endregion Public Methods

        #region private Methods
        /// <summary>
        /// handle reading the TXT file into a information that can be provide waveforms
        /// </summary>
        /// <param name="Path">Path to the file</param>
        /// <returns></returns>
        private IEnumerable<IEnumerable<KeyValuePair<string, string>>> GetTXTFileRows(string Path)
        {
            try
            {
                TxtReader reader = new TxtReader(Path);
                string fileContent = reader.ReadAllFile();
                reader.Dispose();

                // A file whose lines end with something other than Environment.NewLine is read as
                // a single row.
                string[] rows = fileContent.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                List<IEnumerable<KeyValuePair<string, string>>> result = new List<IEnumerable<KeyValuePair<string, string>>>();
                foreach (string row in rows)
                {
                    IEnumerable<string> properties = row.Split(PropertySeparator);
                    Dictionary<string, string> rowDictionary = new Dictionary<string, string>();
                    if (properties.Count() > 0)
                    {
                        foreach (string property in properties)
                        {
                            // Only properties with exactly one ',' are kept. "Amplitude,5" becomes
                            // the pair (Amplitude, 5); "5" or "a,b,c" is dropped silently.
                            string[] numbers = property.Split(PairSeparator);
                            if (numbers.Count() == 2)
                            {
                                string key = numbers[0];
                                string value = numbers[1];
                                // A key repeated within one row makes Add throw; the catch below
                                // then discards the whole file and returns null.
                                rowDictionary.Add(key, value);
                            }
                        }

                        // Rows without a single valid pair, such as blank lines, are left out, so
                        // the TXT result never holds an empty row.
                        if (rowDictionary.Count() > 0)
                        {
                            result.Add(rowDictionary);
                        }
                        else
                        {
                            //empty row - nothing to add
                        }
                    }
                    else
                    {
                        //empty row - nothing to add
                    }
                }

                return result;
            }
            catch (Exception)
            {
                // Any read or parse error gives null instead of rows.
                return null;
            }
        }

        /// <summary>
        /// handle reading the CSV file into a information that can be provide waveforms
        /// </summary>
        /// <param name="Path">Path to the file</param>
        /// <returns></returns>
        private IEnumerable<IEnumerable<KeyValuePair<string, string>>> GetCSVFileRows(string Path)
        {

            // Unlike the TXT reader, this reader keeps rows with no valid pair as empty
            // dictionaries; only rows whose fields are all blank are skipped. A
            // CreateWaveformStructure caller must accept rows that match nothing.
            try
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for reading or writing.
                FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                List<IEnumerable<KeyValuePair<string, string>>> fileRows = new List<IEnumerable<KeyValuePair<string, string>>>();

                using (StreamReader sr = new StreamReader(fs))
                {
                    while (!sr.EndOfStream)
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>();
                        
                        string row = sr.ReadLine();
                        IEnumerable<string> pairs = row.Split(PairSeparator);
                        // A blank line splits into one empty string, so it is skipped here rather
                        // than stored.
                        if (pairs.All(string.IsNullOrWhiteSpace))
                        {
                            continue;
                        }

                        // Fields are taken two at a time: "Amplitude,5,Time,2" gives Amplitude=5
                        // and Time=2.
                        if (pairs.Count() > 0 && pairs.Count() % 2 == 0)
                        {
                            for (int i = 0; i < pairs.Count(); i += 2)
                            {
                                string key = pairs.ElementAt(i);
                                string value = pairs.ElementAt(i + 1);

                                // A pair with a blank key or blank value is dropped, and the rest
                                // of the row is kept.
                                if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrEmpty(key) &&
                                    !string.IsNullOrWhiteSpace(value) && !string.IsNullOrEmpty(value))
                                {
                                    // A repeated key in one row makes Add throw, and the catch
                                    // below returns null for the whole file.
                                    data.Add(key, value);
                                }
                            }
                        }

                        fileRows.Add(data);
                    }
                }

                fs.Close();

                return fileRows;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Handle the creation of the waveform using his representing lines
        /// </summary>
        /// <param name="WaveformsStructure"></param>
        private void CreateWaveformStructure(IEnumerable<IEnumerable<KeyValuePair<string, string>>> WaveformsStructure)
        {
            List<IWaveformFunction> loadedWaveforms = new List<IWaveformFunction>();

            //load waveform mode
            EWaveformMode? waveformMode = null;
            // First pass: the first row that DeserializeMode recognises decides the mode. The
            // search stops there.
            foreach(IEnumerable<KeyValuePair<string, string>> structure in WaveformsStructure)
            {
                //waveform mode exists
                waveformMode = WaveformHelper.DeserializeMode(structure);

                if (waveformMode != null)
                {
                    break;
                }
            }

            
            if (waveformMode != null)
            {
                // ChartWaveformCreator.Rated is static. It is set here, before any waveform row is
                // deserialized, and it keeps this value after the load. A mode other than Voltage
                // or Current leaves it unchanged.
                switch (waveformMode)
                {
                    case EWaveformMode.Voltage:
                        ChartWaveformCreator.Rated = this.RatedVoltage;
                        break;
                    case EWaveformMode.Current:
                        ChartWaveformCreator.Rated = this.RatedCurrent;
                        break;
                    default:
                        break;
                }
                //all waveform should have the same mode
                //with an exception from the parameters that not represent waveform itself
                foreach (IEnumerable<KeyValuePair<string, string>> structure in WaveformsStructure)
                {
                    // Each row is tried against the recognisers in a fixed order, and the first
                    // one that returns a value claims the row. The cast uses the current mode,
                    // which a later mode row can change for the rows that follow it.
                    IWaveformFunction waveformFunction = WaveformHelper.DeserializeWaveform(structure, (EWaveformMode)waveformMode);
                    if (waveformFunction != null)
                    {
                        loadedWaveforms.Add(waveformFunction);
                        continue;
                    }

                    string counter = WaveformHelper.DeserializeCounter(structure);
                    if (counter != null)
                    {
                        // A later counter row overwrites an earlier one; the three option rows
                        // below behave the same way.
                        this.Counter = counter;
                        continue;
                    }

                    bool? autoRepeat = WaveformHelper.DeserializeAutoRepeat(structure);
                    if (autoRepeat != null)
                    {
                        this.AutoRepeat = autoRepeat;
                        continue;
                    }

                    bool? startWithOutputOn = WaveformHelper.DeserializeStartWithOutputOn(structure);
                    if (startWithOutputOn != null)
                    {
                        this.StartWithOutputOn = startWithOutputOn;
                        continue;
                    }

                    bool? endWithOutputOff = WaveformHelper.DeserializeEndWithOutputOff(structure);
                    if (endWithOutputOff != null)
                    {
                        this.EndWithOutputOff = endWithOutputOff;
                        continue;
                    }

                    // The mode row is recognised again here so that it is not rejected. Its value
                    // also becomes the mode for the following rows.
                    waveformMode = WaveformHelper.DeserializeMode(structure);
                    if (waveformMode != null)
                    {
                        continue;
                    }

                    // Any row that matches no known kind fails the whole load. In a CSV this
                    // includes an odd-length row, which is kept as an empty dictionary.
                    throw new Exception("Invalid file");
                }

                // Assigned only after every row has been accepted. If the throw above fires,
                // WaveformFunctions keeps its old value, but settings read before the bad row have
                // already been stored.
                this.WaveformFunctions = loadedWaveforms;
            }
        }
        #endregion private Methods
    }
}
