/*
 * Keeps application preferences in an XML file under the user's local application data folder,
 * with each setting stored as an element named by its key and its value as the text. The
 * constructor loads the file once into an in-memory document, and if loading fails it recreates
 * the folder and file and writes defaults. Every getter and setter goes through GetValue and
 * SetValue, which work on that document, and each SetValue saves the whole file. Saving logger
 * settings also raises the automatic-sampler event, so subscribers get the new sampling options.
 * Errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
using VirtualControlPanel.CrossPlatform.Services.Samplers;
using VirtualControlPanel.GUI.Helpers;

namespace VirtualControlPanel.GUI.Services.AppSetting
{
    /// <summary>
    /// The class stores the application's private data on the local machine.
    /// </summary>
    internal class AppPreferenceXmlResolver : IAppPreferenceXml, IConstant
    {
        #region Fields

        private static string LocalFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        private static string VCPFolderName = PathHelper.VCPFolderName;
        /// <summary>
        /// Built once in the constructor, and SetValue saves to this path on every change.
        /// </summary>
        private readonly string FilePath;
        private const string FileName = "ApplicationSettings.xml";

        #endregion Fields

        #region Theme(s) constant values

        /// <summary>
        /// These element names in the XML file are also the keys passed to GetValue and SetValue.
        /// </summary>
        private const string ThemeColorKey = "ThemeColor";
        private const string DefaultThemeValue = "Light";
        private const string LightThemeName = "Light";
        private const string DarkThemeName = "Dark";

        #endregion Theme(s) constant values

        #region Accent(s) constant values

        private const string AccentColorKey = "AccentColor";
        private const string DefaultAccentValue = "Blue";

        #endregion Accent(s) constant values

        #region Hose applications constant values

        private const string AuthenticationKey = "Authentication";

        #endregion Hose applications constant values

        #region Flyouts constant values

        private const string AllowFlyoutKey = "AllowFlyout";
        /// <summary>
        /// InitialSettingFile writes this into a new file, and XElement turns the bool into the
        /// text "true", while SetAllowFlyoutColor stores bool.ToString(), which gives "True".
        /// </summary>
        private const bool FlyoutDefaultValue = true;

        #endregion Flyouts constant values

        #region Members

        /// <summary>
        /// Null when the file could neither be read nor recreated; in that case every GetValue
        /// returns null and every SetValue only logs the failure.
        /// </summary>
        private XDocument Settings;

        #endregion Members

        #region Constructor

        public AppPreferenceXmlResolver()
        {
            // Resolves to <LocalApplicationData>\<VCPFolderName>\ApplicationSettings.xml.
            FilePath = Path.Combine(LocalFolder, VCPFolderName, FileName);
            GUILogger.LogToFile($"Set the {FileName} file path to be {FilePath}");
            // The file is loaded only here, so edits made to it on disk later are not seen by this
            // instance and are overwritten by the next save.
            Settings = GetDucoment(FilePath);
        }

        #endregion Constructor

        #region IAppPreferenceXml methods

        /// <summary>
        /// These expose the fixed base theme names so callers can compare them with stored values.
        /// </summary>
        public string DarkTheme => DarkThemeName;

        public string LightTheme => LightThemeName;

        public string GetThemeColor()
        {
            return GetValue(ThemeColorKey);
        }

        public void SetThemeColor(string ColorName)
        {
            SetValue(ThemeColorKey, ColorName);
        }

        public string GetAccentColor()
        {
            return GetValue(AccentColorKey);
        }

        public void SetAccentColor(string ColorName)
        {
            SetValue(AccentColorKey, ColorName);
        }

        /// <summary>
        /// Returns the stored text: "true" from a fresh file, "True" or "False" once it has been
        /// set, or null if the element is missing.
        /// </summary>
        public string GetAllowFlyoutColor()
        {
            return GetValue(AllowFlyoutKey);
        }

        public void SetAllowFlyoutColor(bool State)
        {
            SetValue(AllowFlyoutKey, State.ToString());
        }

        public void SetAuthenticationKey(string Authentication)
        {
            SetValue(AuthenticationKey, Authentication);
        }

        /// <summary>
        /// No default is written for this key, so this returns null until SetAuthenticationKey has
        /// run.
        /// </summary>
        public string GetAuthenticationKey()
        {
            return GetValue(AuthenticationKey);
        }

        /// <summary>
        /// Writes each logger and sampler option as its own element, saving the file once per key.
        /// Only after all keys are stored does it publish the sampler options, so subscribers react
        /// to values that are already on disk. Numbers are stored with ToString, so an interval of
        /// 500 becomes "500".
        /// </summary>
        public void SetLoggerDefaults(FriendlyLoggerSettings settings)
        {
            SetValue(settings.ShowSamplesKey, settings.GetBoolValue(settings.ShowSamplesKey).ToString());
            SetValue(settings.AutomaticSamplerEnableKey, settings.GetBoolValue(settings.AutomaticSamplerEnableKey).ToString());
            SetValue(settings.AutomaticSamplerIntervalKey, settings.GetIntValue(settings.AutomaticSamplerIntervalKey).ToString());

            SetValue(settings.MeasuredCurrentEnableKey, settings.GetBoolValue(settings.MeasuredCurrentEnableKey).ToString());
            SetValue(settings.MeasuredVoltageEnableKey, settings.GetBoolValue(settings.MeasuredVoltageEnableKey).ToString());
            SetValue(settings.ProgrammingCurrentEnableKey, settings.GetBoolValue(settings.ProgrammingCurrentEnableKey).ToString());
            SetValue(settings.ProgrammingVoltageEnableKey, settings.GetBoolValue(settings.ProgrammingVoltageEnableKey).ToString());

            SetValue(settings.ReconnectionEventEnableKey, settings.GetBoolValue(settings.ReconnectionEventEnableKey).ToString());
            SetValue(settings.ConnectionEventEnableKey, settings.GetBoolValue(settings.ConnectionEventEnableKey).ToString());
            SetValue(settings.DisconnectionEventEnableKey, settings.GetBoolValue(settings.DisconnectionEventEnableKey).ToString());
            SetValue(settings.TimeoutEventEnableKey, settings.GetBoolValue(settings.TimeoutEventEnableKey).ToString());
            SetValue(settings.EventsColorKey, settings.GetStringValue(settings.EventsColorKey));

            SetValue(settings.ErrorCommandColorKey, settings.GetStringValue(settings.ErrorCommandColorKey));
            SetValue(settings.ErrorComandEnableKey, settings.GetBoolValue(settings.ErrorComandEnableKey).ToString());

            SetValue(settings.SetComandEnableKey, settings.GetBoolValue(settings.SetComandEnableKey).ToString());
            SetValue(settings.QueryComandEnableKey, settings.GetBoolValue(settings.QueryComandEnableKey).ToString());
            SetValue(settings.ResponseComandEnableKey, settings.GetBoolValue(settings.ResponseComandEnableKey).ToString());

            SetValue(settings.SetCommandColorKey, settings.GetStringValue(settings.SetCommandColorKey));
            SetValue(settings.QueryCommandColorKey, settings.GetStringValue(settings.QueryCommandColorKey));
            SetValue(settings.ResponseCommandColorKey, settings.GetStringValue(settings.ResponseCommandColorKey));

            // Publish the event
            PublishAutomaticSamplerChangedEvent(new AutomaticSamplerChangedEventArgs(new AutomaticSamplerOptions()
            {
                IsEnabled = settings.GetBoolValue(settings.AutomaticSamplerEnableKey).Value,
                IncludeMeasuredVoltage = settings.GetBoolValue(settings.MeasuredVoltageEnableKey).Value,
                IncludeMeasuredCurrent = settings.GetBoolValue(settings.MeasuredCurrentEnableKey).Value,
                IncludeProgrammingVoltage = settings.GetBoolValue(settings.ProgrammingVoltageEnableKey).Value,
                IncludeProgrammingCurrent = settings.GetBoolValue(settings.ProgrammingCurrentEnableKey).Value,
                Interval = settings.GetIntValue(settings.AutomaticSamplerIntervalKey).Value,
            }));
        }

        /// <summary>
        /// Starts from a new FriendlyLoggerSettings and overrides only the keys whose stored text
        /// has non-whitespace content. Keys that are missing, empty or blank keep whatever value
        /// the new object starts with.
        /// </summary>
        public FriendlyLoggerSettings GetLoggerSettings()
        {
            FriendlyLoggerSettings returnValue = new FriendlyLoggerSettings();

            foreach (string key in returnValue.Keys) // All the Keys are the same as in the FriendlyLoggerSettings create methods, so it's easy to set the Keys accordingly.
            {
                string value = GetValue(key);
                if ((value != null) && !string.IsNullOrEmpty(value) && !string.IsNullOrWhiteSpace(value))
                {
                    returnValue.SetValue(key, value);
                }
            }

            return returnValue;
        }

        #endregion IAppPreferenceXml methods

        #region Support methods

        /// <summary>
        /// Creates the settings folder and then an empty settings file, and returns false after
        /// logging if either step throws. The parameter hides the static LocalFolder field but gets
        /// the same value from GetDucoment. File.Create empties any file already at that path.
        /// </summary>
        private bool CreateSettingFile(string LocalFolder)
        {
            string DirPath = null;
            try
            {
                DirPath = Path.Combine(LocalFolder, VCPFolderName);
                Directory.CreateDirectory(DirPath);
            }
            catch (Exception ex)
            {
                if (DirPath != null)
                {
                    GUILogger.LogToFile(ex, $"Failed to create directory in {DirPath}");
                }
                else
                {
                    GUILogger.LogToFile(ex, $"Failed to create directory and the path is null");
                }
                return false;
            }

            // This local hides the FilePath field; the field itself is not changed here.
            string FilePath = string.Empty;
            try
            {
                FilePath = Path.Combine(DirPath, FileName);
                using (var fs = File.Create(FilePath))
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, $"Failed to create the file in the path {FilePath}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any load failure, whether a missing file or malformed XML, lands in the catch. The catch
        /// recreates the folder and an empty file and then fills the file with defaults. If the
        /// folder or file cannot be created, null is returned.
        /// </summary>
        private XDocument GetDucoment(string Path)
        {
            XDocument doc = null;
            GUILogger.LogToFile($"Try to read the file {FileName} with the path {Path}");
            try
            {
                doc = XDocument.Load(Path);

                if (doc != null)
                {
                    GUILogger.LogToFile($"Read file from the path {Path} succeeded");
                }
                else
                {
                    GUILogger.LogToFile($"Can't read the file, create new one in the path {Path}");
                    doc = InitialSettingFile(Path);
                }
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, $"Failed to read the file");
                // CreateSettingFile rebuilds the path from the same folder and file name as the
                // constructor, so InitialSettingFile then overwrites the new empty file.
                if (CreateSettingFile(LocalFolder))
                {
                    // Given that the file was created correctly we are not adding the exception to the user
                    doc = InitialSettingFile(Path);
                }
            }
            return doc;
        }

        /// <summary>
        /// Builds a Root element holding ThemeColor "Light", AccentColor "Blue" and AllowFlyout
        /// true, saves it to the path and returns it. If saving throws, the document is still
        /// returned because doc was already assigned. Authentication and logger keys are not
        /// written here, so they read as null until set.
        /// </summary>
        private XDocument InitialSettingFile(string Path)
        {
            XDocument doc = null;
            try
            {
                XElement root = new XElement("Root");

                XElement Theme = new XElement(ThemeColorKey, DefaultThemeValue);
                root.Add(Theme);

                XElement Accent = new XElement(AccentColorKey, DefaultAccentValue);
                root.Add(Accent);

                XElement Fly = new XElement(AllowFlyoutKey, FlyoutDefaultValue);
                root.Add(Fly);

                doc = new XDocument(root);
                doc?.Save(Path);
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, $"Failed to update the file (in the path {Path}) after initialization phase");
            }

            return doc;
        }

        /// <summary>
        /// Searches all descendants of Root, not only direct children, and takes the first element
        /// with that name. Returns null when no such element exists or when the lookup throws, as
        /// it does when Settings is null.
        /// </summary>
        private string GetValue(string Key)
        {
            string Value = null;
            try
            {
                IEnumerable<XElement> publicKey = Settings.Root.Descendants(Key);
                XElement pValue = publicKey.FirstOrDefault();

                if (pValue != null)
                {
                    Value = pValue.Value;
                }
            }
            catch (Exception ex)
            {
                if (Key != null)
                {
                    GUILogger.LogToFile(ex, $"Failed to read the Key = {Key} from the file");
                }
                else
                {
                    GUILogger.LogToFile(ex, $"Failed to read and the Key is null");
                }
            }

            return Value;
        }

        /// <summary>
        /// Updates the first element with that name, or adds a new one under Root, then saves the
        /// whole document to FilePath. Failures are logged and not rethrown, so callers cannot tell
        /// whether the value was stored.
        /// </summary>
        private void SetValue(string Key, string value)
        {
            // The authentication value appears as "****" in every log line, including the failure
            // messages below.
            string shownValue = Key == AuthenticationKey ? "****" : value;
            GUILogger.LogToFile($"Store the public key = {Key} and value = {shownValue}");

            try
            {
                IEnumerable<XElement> publicKey = Settings.Root.Descendants(Key);
                XElement pValue = publicKey.FirstOrDefault();

                if (pValue != null)
                {
                    Settings.Root.Descendants(Key).FirstOrDefault().Value = value;
                }
                else
                {
                    XElement set = new XElement(Key, value);
                    Settings.Root.Add(set);
                }

                // Saving after every change keeps the file in step with the in-memory document.
                Settings.Save(FilePath);
                GUILogger.LogToFile($"The file was successfully saved");
            }
            catch (Exception ex)
            {
                // These branches only change the log message depending on which of key and value
                // is null.
                if (Key != null && value != null)
                {
                    GUILogger.LogToFile(ex, $"Failed to update the file with the Key = {Key} and Value = {shownValue}");
                }
                else if (Key != null && value == null)
                {
                    GUILogger.LogToFile(ex, $"Failed to update the file with the Key = {Key} and Value = null");
                }
                else if (Key == null && value != null)
                {
                    GUILogger.LogToFile(ex, $"Failed to update the file with the Key = null and Value = {shownValue}");
                }
                else
                {
                    GUILogger.LogToFile(ex, $"Failed to update the file with the Key = null and Value = null");
                }
            }
        }

        /// <summary>
        /// The null-conditional reads the backing delegate once, so a handler removed during the
        /// call still gets this event. Nothing happens when there are no subscribers.
        /// </summary>
        private void PublishAutomaticSamplerChangedEvent(AutomaticSamplerChangedEventArgs eventArgs)
        {
            this.automaticSamplerChangedEvent?.Invoke(this, eventArgs);
        }

        #endregion Support methods

        #region IAutomaticSamplerChanged implementation
        private delegate void ActionRef<T>(ref T item);

        /// <summary>
        /// Makes add and remove on the event below run one at a time; raising the event does not
        /// take this lock.
        /// </summary>
        private object automaticSamplerLock = new object();

        private event AutomaticSamplerChangedEventHandler automaticSamplerChangedEvent;
        /// <summary>
        /// Custom accessors combine subscriptions from different threads under
        /// automaticSamplerLock.
        /// </summary>
        public event AutomaticSamplerChangedEventHandler AutomaticSamplerChangedEvent
        {
            add
            {
                lock (this.automaticSamplerLock)
                {
                    this.automaticSamplerChangedEvent += value;
                }
            }

            remove
            {
                lock (this.automaticSamplerLock)
                {
                    this.automaticSamplerChangedEvent -= value;
                }
            }
        }
        #endregion IAutomaticSamplerChanged Events

    }
}
