/*
 * Opens the application's user guide with the operating system, and holds a table that maps each
 * help topic to its page under a relative "src\" folder. OpenCHM sets the guide path from
 * PathHelper as the file name of a new Process, starts it and swallows any failure.
 * ResolveTopicToPath turns an ETopic into a page path through a switch over the file-name
 * constants, and returns null when no case matches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Resources;

namespace VirtualControlPanel.GUI.Helpers
{
    /// <summary>
    /// Handle the chm file guidance
    /// </summary>
    internal static class GuideHelper
    {
        /// <summary>
        /// Prefix joined to each page name; with the trailing backslash, Path.Combine("src\",
        /// "terminal.html") gives "src\terminal.html".
        /// </summary>
        readonly static string RelativePath = @"src\";
        

        #region TopicOptions
        /// <summary>
        /// enum represent the different topics from the chm file that can be only as open file from the app
        /// </summary>
        internal enum ETopic
        {
            /// <summary>
            /// Each of these 28 members has its own case in ResolveTopicToPath, which maps it to
            /// the matching file-name constant below. A new member needs both a new constant and a
            /// new case, or it resolves to null.
            /// </summary>
            WaveformCreatorAdvanced, WaveformCreatorBasic, WaveformCreatorControl, WaveformCreatorMemory, Welcome, SolarArraySimulator,
            DotNETFrameworkUpdate, SystemIntroduction, ListOfFeatures, SeriesSpecificFeatures,
            AutoDetection, ManualConnection, ApplicationSettings, Control, Terminal, Protection, AnalogProgramming, GlobalCommands, Miscellaneous,
            SequencerBasicSettings, SequencerAdvanced, SequencerControl, SequencerMemory, SlewRate, InternalResistance,
            ConstantPower,TroubleshootingEtherCAT,TroubleshootingPrint
        }


        //File Name:
        private const string WaveformCreatorAdvanced = "waveformCreatorAdvancedSettings.html";
        /// <summary>
        /// Page names are used exactly as written, including whether they end in ".htm" or ".html",
        /// so each name has to match the real page file.
        /// </summary>
        private const string WaveformCreatorBasic = "waveformCreatorBasicSettings.htm";
        private const string WaveformCreatorControl = "waveformCreatorControl.html";
        private const string WaveformCreatorMemory = "waveformCreatorMemory.html";
        private const string Welcome = "Welcome.html";
        private const string SolarArraySimulator = "solarArray.html";
        private const string DotNETFrameworkUpdate = "DotNETFrameworkUpdate.html";
        private const string SystemIntroduction = "introduction.html";
        private const string ListOfFeatures = "mainFeatures.htm";
        private const string SeriesSpecificFeatures = "seriesSpecificFeatures.html";
        private const string AutoDetection = "autoDetection.html";
        private const string ManualConnection = "manualConnection.html";
        /// <summary>
        /// Several constants differ from their topic names, for example ApplicationSettings is
        /// "appSettings.html"; the constant decides the file, not the enum name.
        /// </summary>
        private const string ApplicationSettings = "appSettings.html";
        private const string Control = "basicControlMonitoring.html";
        private const string Terminal = "terminal.html";
        private const string Protection = "protection.html";
        private const string AnalogProgramming = "analogProgramming.html";
        private const string GlobalCommands = "global.html";
        private const string Miscellaneous = "miscellaneous.html";
        private const string SequencerBasicSettings = "sequencerBasicSettings.htm";
        private const string SequencerAdvanced = "sequencerAdvancedSettings.html";
        private const string SequencerControl = "sequencerControl.html";
        private const string SequencerMemory = "sequencerMemory.html";
        private const string SlewRate = "slewRate.html";
        private const string InternalResistance = "internalResistance.html";
        private const string ConstantPower = "constantPower.html";
        /// <summary>
        /// TroubleshootingEtherCAT also maps to a page whose name does not follow the topic name.
        /// </summary>
        private const string TroubleshootingEtherCAT = "ethercatDeviceMissing.html";
        private const string TroubleshootingPrint = "printDocumentation.html";
        #endregion TopicOptions
        /// <summary>
        /// Open the user guide file
        /// </summary>
        /// <param name="topic">topic to be shown if given</param>
        public static void OpenCHM(ETopic topic = ETopic.Welcome)
        {
            // Any exception raised while the process is built or started, such as for a missing
            // file, is caught and ignored. The caller gets no sign that the guide did not open.
            try
            {
                Process process = new Process();
                ProcessStartInfo processStartInfo = process.StartInfo;
                // PathHelper.UserGuide is a relative path made of the "Resources" folder and the
                // guide file name. Only FileName is set on the start info, so every other start
                // option keeps its default.
                processStartInfo.FileName = PathHelper.UserGuide;
                process.Start();
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Map the given topic(enum) into his relative path to the file (can be found in the solution explorer)
        /// </summary>
        /// <param name="topic"></param>
        /// <returns></returns>
        private static string ResolveTopicToPath(ETopic topic)
        {
            // Starts as null so that a value outside the enum, such as (ETopic)99, falls through
            // the default case and produces null.
            string fileName = null;

            switch (topic)
            {
                case ETopic.WaveformCreatorAdvanced:
                    fileName = WaveformCreatorAdvanced;
                    break;
                case ETopic.WaveformCreatorBasic:
                    fileName = WaveformCreatorBasic;
                    break;
                case ETopic.WaveformCreatorControl:
                    fileName = WaveformCreatorControl;
                    break;
                case ETopic.WaveformCreatorMemory:
                    fileName = WaveformCreatorMemory;
                    break;
                case ETopic.Welcome:
                    fileName = Welcome;
                    break;
                case ETopic.SolarArraySimulator:
                    fileName = SolarArraySimulator;
                    break;
                case ETopic.DotNETFrameworkUpdate:
                    fileName = DotNETFrameworkUpdate;
                    break;
                case ETopic.SystemIntroduction:
                    fileName = SystemIntroduction;
                    break;
                case ETopic.ListOfFeatures:
                    fileName = ListOfFeatures;
                    break;
                case ETopic.SeriesSpecificFeatures:
                    fileName = SeriesSpecificFeatures;
                    break;
                case ETopic.AutoDetection:
                    fileName = AutoDetection;
                    break;
                case ETopic.ManualConnection:
                    fileName = ManualConnection;
                    break;
                case ETopic.ApplicationSettings:
                    fileName = ApplicationSettings;
                    break;
                case ETopic.Control:
                    fileName = Control;
                    break;
                case ETopic.Terminal:
                    fileName = Terminal;
                    break;
                case ETopic.Protection:
                    fileName = Protection;
                    break;
                case ETopic.AnalogProgramming:
                    fileName = AnalogProgramming;
                    break;
                case ETopic.GlobalCommands:
                    fileName = GlobalCommands;
                    break;
                case ETopic.Miscellaneous:
                    fileName = Miscellaneous;
                    break;
                case ETopic.SequencerBasicSettings:
                    fileName = SequencerBasicSettings;
                    break;
                case ETopic.SequencerAdvanced:
                    fileName = SequencerAdvanced;
                    break;
                case ETopic.SequencerControl:
                    fileName = SequencerControl;
                    break;
                case ETopic.SequencerMemory:
                    fileName = SequencerMemory;
                    break;
                case ETopic.SlewRate:
                    fileName = SlewRate;
                    break;
                case ETopic.InternalResistance:
                    fileName = InternalResistance;
                    break;
                case ETopic.ConstantPower:
                    fileName = ConstantPower;
                    break;
                case ETopic.TroubleshootingEtherCAT:
                    fileName = TroubleshootingEtherCAT;
                    break;
                case ETopic.TroubleshootingPrint:
                    fileName = TroubleshootingPrint;
                    break;
                default:
                    break;
            }

            if (fileName != null)
            {
                // Example: ETopic.SlewRate gives "slewRate.html", and the combined result is
                // "src\slewRate.html".
                return Path.Combine(RelativePath, fileName);
            }

            return null;
        }
    }
}
