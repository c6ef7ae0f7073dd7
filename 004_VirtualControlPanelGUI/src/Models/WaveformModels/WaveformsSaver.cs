/*
 * Writes a list of waveform functions and run settings to a TXT, CSV or Excel file. Each Store
 * method takes the mode from the first waveform and has WaveformHelper serialise everything into
 * rows of key/value pairs. It then hands the rows to that format's writer, which reports success
 * as a bool. The Store method turns false into an IOException and an empty list into
 * EmptyWaveformException. The TXT and CSV layouts written here are the ones WaveformsLoader reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenleVik.CoreHelpers.Excel;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Exceptions;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.GUI.Helpers;

namespace VirtualControlPanel.GUI.Models.WaveformModels
{
    internal partial class WaveformsSaver : BaseWaveformSerializer
    {
        #region Global Variables
        /// <summary>
        /// Set through the properties before a Store call; only Counter gets a starting value, and
        /// the flags start as false.
        /// </summary>
        private string counter;
        private bool startWithOutputOn;
        private bool endWithOutputOff;
        private bool autoRepeat;
        private EWaveformMode waveformMode;
        #endregion Global Variables

        #region Constructors
        public WaveformsSaver(IEnumerable<WaveformFunction> Waveforms)
        {
            WaveformsToStore = Waveforms;
            // DefaultCounter comes from the base class and is stored as text, since Counter is a
            // string.
            Counter = DefaultCounter.ToString();
        }
        #endregion Constructors

        #region Public Properties
        public string Counter { get => counter; 
            set { 
                counter = value;
            } 
        }
        public bool StartWithOutputOn { get => startWithOutputOn; set { startWithOutputOn = value; } }
        public bool EndWithOutputOff { get => endWithOutputOff; set { endWithOutputOff = value;  } }
        public bool AutoRepeat { get => autoRepeat; set { autoRepeat = value; } }
        /// <summary>
        /// The Store methods take the serialised mode from the first waveform, not from this
        /// property.
        /// </summary>
        public EWaveformMode WaveformMode { get => waveformMode; 
            set { 
                waveformMode = value;
            }
        }
        /// <summary>
        /// Enumerated more than once per Store call (FirstOrDefault, then serialisation), so a
        /// lazily built sequence is evaluated again each time.
        /// </summary>
        private IEnumerable<WaveformFunction> WaveformsToStore { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Store Waveforms in TXT file
        /// Expect flat waveform (only Function)
        /// </summary>
        /// <param name="Path">Path of the TXT file</param>
        /// <exception cref="EmptyWaveformException"></exception>
        public void StoreWaveToTXT(string Path)
        {
            // Only the first element is needed here: its Function.Mode is passed as the mode for
            // the whole structure.
            WaveformFunction waveform = WaveformsToStore.FirstOrDefault();
            
            if(waveform != null)
            {
                IEnumerable<IEnumerable<KeyValuePair<string, string>>> structure = WaveformHelper
                    .SerializedWaveformStructure(WaveformsToStore, 
                    waveform.Function.Mode, 
                    Counter.ToString(), 
                    StartWithOutputOn,
                    EndWithOutputOff,
                    AutoRepeat);
                // Write failures are logged inside CreateTXTFile and reported here as an
                // IOException.
                if (structure.Count() > 0)
                {
                    if (!CreateTXTFile(Path, structure))
                    {
                        throw new IOException("Unable to write the waveform file: " + Path);
                    }
                }
            }
            else
            {
                // Raised for an empty list before any file is opened, so an existing file at Path
                // is left as it was.
                throw new EmptyWaveformException();
            }
        }

        /// <summary>
        /// Store Waveforms in EXCEL file
        /// Expect flat waveform (only Function)
        /// </summary>
        /// <param name="Path">Path of the EXCEL file</param>
        /// <exception cref="EmptyWaveformException"></exception>
        public void StoreWaveToEXCEL(string Path)
        {
            WaveformFunction waveform = WaveformsToStore.FirstOrDefault();

            if (waveform != null)
            {
                IEnumerable<IEnumerable<KeyValuePair<string, string>>> structure = WaveformHelper
                    .SerializedWaveformStructure(WaveformsToStore, 
                    waveform.Function.Mode, 
                    Counter.ToString(), 
                    StartWithOutputOn,
                    EndWithOutputOff,
                    AutoRepeat);
                // A structure with no rows writes no file and raises no error.
                if (structure.Count() > 0)
                {
                    // A false result from CreateEXCELFile becomes an IOException that names the
                    // path.
                    if (!CreateEXCELFile(Path, structure))
                    {
                        throw new IOException("Unable to write the waveform file: " + Path);
                    }
                }
            }
            else
            {
                throw new EmptyWaveformException();
            }
        }

        /// <summary>
        /// Store Waveforms in CSV file
        /// Expect flat waveform (only Function)
        /// </summary>
        /// <param name="Path">Path of the CSV file</param>
        /// <exception cref="EmptyWaveformException"></exception>
        public void StoreWaveToCSV(string Path)
        {
            WaveformFunction waveform = WaveformsToStore.FirstOrDefault();

            if (waveform != null)
            {
                IEnumerable<IEnumerable<KeyValuePair<string, string>>> structure = WaveformHelper
                    .SerializedWaveformStructure(WaveformsToStore, 
                    waveform.Function.Mode, 
                    Counter.ToString(),
                    StartWithOutputOn,
                    EndWithOutputOff,
                    AutoRepeat);

                if (structure.Count() > 0)
                {
                    // CreateCSVFile logs its own exception and returns false, which becomes an
                    // IOException here.
                    if (!CreateCSVFile(Path, structure))
                    {
                        throw new IOException("Unable to write the waveform file: " + Path);
                    }
                }
            }
            else
            {
                throw new EmptyWaveformException();
            }
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// handle the creation of the TXT file with the waveform mode and the waveform lines
        /// </summary>
        /// <param name="Path">where to save the file</param>
        /// <param name="Waveforms">the representing waveform lines</param>
        /// <returns></returns>
        private bool CreateTXTFile(string Path, IEnumerable<IEnumerable<KeyValuePair<string, string>>> Waveforms)
        {
            try
            {
                // With no rows the method returns true without creating or truncating the file.
                if (Waveforms.Count() > 0)
                {
                    // FileMode.Create replaces the contents of an existing file.
                    FileStream fs= new FileStream(Path,FileMode.Create);
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                       
                        foreach (IEnumerable<KeyValuePair<string, string>> row in Waveforms)
                        {
                            string currentRow = string.Empty;
                            if (row.Count() > 0)
                            {
                                foreach (KeyValuePair<string, string> pair in row)
                                {
                                    // Example: pairs (Mode, Voltage) and (Amplitude, 5) build
                                    // "Mode,Voltage;Amplitude,5;", and TrimEnd removes the last
                                    // ';'. Keys and values must not contain ',' or ';', because
                                    // nothing is escaped and the loader splits on both characters.
                                    currentRow += pair.Key + "," + pair.Value + ";";
                                }
                                currentRow = currentRow.TrimEnd(';');
                            }
                            // An empty row is written as an empty line, which the TXT loader
                            // drops.
                            sw.WriteLine(currentRow);

                        }
                    }
                    fs.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is passed on, and GUILogger records it only when file or
                // variable logging is on; the exception type and stack trace are not kept.
                GUILogger.LogToFile(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// handle the creation of the CSV file with the waveform mode and the waveform lines
        /// </summary>
        /// <param name="Path">where to save the file</param>
        /// <param name="data">the representing waveform lines</param>
        /// <returns></returns>
        private bool CreateCSVFile(string Path, IEnumerable<IEnumerable<KeyValuePair<string, string>>> data)
        {
            try
            {
                // Unlike CreateTXTFile, an empty row list still creates or truncates the file.
                FileStream fs = new FileStream(Path, FileMode.Create);
                using (StreamWriter w = new StreamWriter(fs))
                {

                    foreach (IEnumerable<KeyValuePair<string, string>> row in data)
                    {
                        for (int i = 0; i < row.Count(); i++)
                        {
                            KeyValuePair<string, string> pair = row.ElementAt(i);
                            // Example: pairs (Mode, Voltage) and (Amplitude, 5) give
                            // "Mode,Voltage,Amplitude,5", which the CSV loader reads back two
                            // fields at a time.
                            if (i == 0) //first value
                            {

                                w.Write(pair.Key + "," + pair.Value);
                            }
                            else //middle or last values
                            {
                                w.Write("," + pair.Key + "," + pair.Value);
                            }
                        }
                        // Ends the row; an empty row becomes a blank line, which the CSV loader
                        // skips.
                        w.WriteLine(string.Empty);
                    }
                }
                fs.Close();

                return true;
            }
            catch(Exception ex)
            {
                GUILogger.LogToFile(ex.Message);
                return false;
            }
        }
        #endregion Private Methods
    }
}
