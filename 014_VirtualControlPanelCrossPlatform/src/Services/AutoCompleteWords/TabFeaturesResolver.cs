/*
 * Builds the autocomplete vocabulary of feature words for one product series and command language,
 * and maps a typed word back to the view (tab) that handles it. A fixed catalogue of features,
 * each with its view and its words, is merged once into one table. The constructor picks the
 * feature types for the series and language, keeps only the catalogue entries for those types, and
 * then turns them into a word-to-feature map. GetWords and GetViewType only read the two maps
 * built by the constructor, so the vocabulary cannot change after construction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords
{
	/// <summary>
	/// The selection depends only on the constructor arguments; to use another series, language or
	/// interface, create a new resolver.
	/// </summary>
	public class TabFeaturesResolver
	{
		/// <summary>
		/// Maps each offered word, both full names and abbreviations, to its feature type. It uses
		/// the default string comparer, so lookups are exact and case-sensitive ("OVP" matches but
		/// "ovp" does not). It stays null when the series is not one of the three handled in the
		/// constructor.
		/// </summary>
		private IDictionary<string, EFeature> WordRepository { get; set; }

		/// <summary>
		/// Lazily built catalogue of every known feature across all tabs, cached in allFeatures
		/// after the first read so the twelve groups are built and merged only once per instance.
		/// </summary>
		private IDictionary<EFeature, Feature> AllFeatures
		{
			get
			{
				if (this.allFeatures == null)
				{
					IDictionary<EFeature, Feature> allfeatures = new Dictionary<EFeature, Feature>();
					// Each group is folded into the running table in turn. If a feature type
					// appeared in two groups, CombineDictionaries would keep the entry from the
					// group merged earlier.
					allfeatures = CombineDictionaries(allfeatures, CreateProtectionFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateControlFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateTerminalFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateWaveformFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateAnalogProgrammingFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateGlobalFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateSequencerFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateSlewRateFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateInternalResistanceFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateConstantPowerFeaturets());
					allfeatures = CombineDictionaries(allfeatures, CreateSASFeaturets());
					this.allFeatures = CombineDictionaries(allfeatures, CreateMiscellaneousFeaturets());
				}

				return this.allFeatures;
			}
		}
		/// <summary>
		/// Backing cache for AllFeatures; null until the property is first read.
		/// </summary>
		private IDictionary<EFeature, Feature> allFeatures;
		/// <summary>
		/// The catalogue entries for the selected model only; every feature type referenced by
		/// WordRepository is a key here.
		/// </summary>
		private IDictionary<EFeature, Feature> CurrentModelFeatures;

		public TabFeaturesResolver(ESeries series, ELanguage language, EInterface eInterface)
		{
			// Stays null for any series other than Genesys, ZPlus and GenesysPlusDC, and then
			// neither map is built. An unsupported language for a handled series instead gives an
			// empty set, which yields empty maps rather than null ones.
			IEnumerable<EFeature> modelFeaturesType = null;

			if (series == ESeries.Genesys)
				modelFeaturesType = GetGENESYSFeatures(language);
			else if (series == ESeries.ZPlus)
				modelFeaturesType = GetZPlusFeatures(language);
			else if (series == ESeries.GenesysPlusDC)
				modelFeaturesType = GetGENESYSPlusFeatures(language, eInterface);

			// Only on this path is AllFeatures read, so the full catalogue is never built for an
			// unhandled series.
			if (modelFeaturesType != null)
			{
				CurrentModelFeatures = CreateModelFeaturs(modelFeaturesType, this.AllFeatures);
				this.WordRepository = CreateWordRepository(CurrentModelFeatures);
			}
		}
        
		//---------------------------------------------------------------------
		public EView? GetViewType(string word)
		{
			// ContainsKey guards the indexer, which would throw KeyNotFoundException for an
			// unknown word. Example: with ZPlus and SCPI, "Clear Faults" maps to
			// EFeature.ClearFaults and gives EView.Protection; with ZPlus and GEN the word is
			// absent and the result is null.
			if (this.WordRepository != null && this.WordRepository.ContainsKey(word))
			{
				var key = this.WordRepository[word];
				// The lookup cannot miss, because every word in WordRepository came from a feature
				// that is a value of CurrentModelFeatures.
				return this.CurrentModelFeatures[key].View;
			}

			return null;
		}

		public IEnumerable<string> GetWords() 
		{
			// Returns an empty sequence instead of null when no repository was built, so callers
			// can enumerate without a null check.
			return this.WordRepository?.Keys ?? Enumerable.Empty<string>();
		}

		//---------------------------------------------------------------------

		private static IDictionary<EFeature, Feature> CreateModelFeaturs(
			IEnumerable<EFeature> modelFeatureTypes,
			IDictionary<EFeature, Feature> allFeatures)
		{
			var modelFeatures = new Dictionary<EFeature, Feature>();
			// Keeps the order of the requested types and skips any requested type that has no
			// catalogue entry, without raising an error.
			foreach (var ftype in modelFeatureTypes)
			{
				Feature feature;
				if (allFeatures.TryGetValue(ftype, out feature))
				{
					// Add throws ArgumentException on a repeated type. The callers pass HashSets,
					// so each type arrives only once.
					modelFeatures.Add(ftype, feature);
				}
			}

			return modelFeatures;
		}

		private static Feature CreateFeature(EFeature feature, EView view, IEnumerable<string> words)
		{
			// Packs the feature type, its target view and its autocomplete words into one
			// catalogue entry.
			return new Feature
			{
				FeatureType = feature,
				FeaturesWords = words,
				View = view
			};
		}

		private static IDictionary<string, EFeature> CreateWordRepository(IDictionary<EFeature, Feature> modelFeatures)
		{
			var wordRepository = new Dictionary<string, EFeature>();
			foreach (var feature in modelFeatures.Values)
			{
				foreach (var word in feature.FeaturesWords)
				{
					// Add throws ArgumentException if two selected features share a word, so every
					// word must be unique across the features of a model, and the exception would
					// come out of the constructor.
					wordRepository.Add(word, feature.FeatureType);
				}
			}


			return wordRepository;
		}

		private static IDictionary<EFeature, Feature> CombineDictionaries(IDictionary<EFeature, Feature> dict1, IDictionary<EFeature, Feature> dict2)
		{
			// Concatenates both tables, groups the pairs by key and keeps the first value of each
			// group. Because Concat yields dict1 before dict2, an existing key keeps its earlier
			// value. Example: dict1 {OVP→A} and dict2 {OVP→B, FB→C} give {OVP→A, FB→C}.
			return dict1.Concat(dict2)
					.ToLookup(x => x.Key, x => x.Value)
					.ToDictionary(x => x.Key, g => g.First());
		}

		#region ModelWords

		//------------------------------ Protection Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateProtectionFeaturets()
		{
			// Protection features. Most have both a spoken name and an abbreviation, and both
			// words resolve to the same feature. UVPD appears only in the ZPlus lists, and
			// ClearFaults only in the ZPlus SCPI list.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.OVP, CreateFeature(EFeature.OVP, EView.Protection, new List<string>{ "Over Voltage Protection", "OVP" }) },
                { EFeature.UVP, CreateFeature(EFeature.UVP, EView.Protection, new List<string>{ "Under Voltage Protection", "UVP" }) },
				{ EFeature.UVPD, CreateFeature(EFeature.UVPD, EView.Protection, new List<string>{ "Under Voltage Protection Delay", "UVPD" }) },
				{ EFeature.UVL, CreateFeature(EFeature.UVL, EView.Protection, new List<string>{ "Under Voltage Level", "UVL" }) },
				{ EFeature.FB, CreateFeature(EFeature.FB, EView.Protection, new List<string>{ "Foldback", "FB" }) },
				{ EFeature.FBD, CreateFeature(EFeature.FBD, EView.Protection, new List<string>{ "Foldback Delay", "FBD" }) },
				{ EFeature.ClearFaults, CreateFeature(EFeature.ClearFaults, EView.Protection, new List<string>{ "Clear Faults" }) }
			};
		}

		//------------------------------ Control Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateControlFeaturets()
		{
			// Basic control words, including short forms such as "Volt" and "Curr". All four
			// features are in every model list.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.Voltage, CreateFeature(EFeature.Voltage, EView.Control, new List<string>{ "Set Voltage", "Voltage", "Volt" }) },
                { EFeature.Current, CreateFeature(EFeature.Current, EView.Control, new List<string>{ "Set Current", "Current", "Curr" }) },
                { EFeature.Output, CreateFeature(EFeature.Output, EView.Control, new List<string>{"Output State", "Outp" }) },
                { EFeature.Control, CreateFeature(EFeature.Control, EView.Control, new List<string>{ "Basic Control & Monitor" }) },
			};
		}


		//------------------------------ Terminal Tab -----------------------------------

		private static IDictionary<EFeature, Feature> CreateTerminalFeaturets()
		{
			// The Terminal feature appears in all six model lists.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.Terminal, CreateFeature(EFeature.Terminal, EView.Terminal, new List<string>{ "Terminal" }) },
			};
		}

		//------------------------------ Waveform Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateWaveformFeaturets()
		{
			// The Waveform feature appears in all six model lists.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.Waveform, CreateFeature(EFeature.Waveform, EView.Waveform, new List<string>{ "Waveform" }) },
			};
		}

		//------------------------------ Sequencer Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateSequencerFeaturets()
		{
			// Sequencer appears only in the GenesysPlusDC list for SCPI, Registers and SDOPDO and
			// in the ZPlus SCPI list.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.Sequencer, CreateFeature(EFeature.Sequencer, EView.Sequencer, new List<string>{ "Sequencer" }) },
			};
		}

		//------------------------------ AnalogProgramming Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateAnalogProgrammingFeaturets()
		{
			// Analog-programming features. AnalogRange, AnalogMode, ENA and ENAP are selected only
			// for GenesysPlusDC, OCL and PSOk only for its SCPI, Registers and SDOPDO list, and
			// SOP only for ZPlus with GEN.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.ILC, CreateFeature(EFeature.ILC, EView.AnalogProgramming, new List<string>{ "ILC", "Inter Lock" }) },
                { EFeature.Signal1, CreateFeature(EFeature.Signal1, EView.AnalogProgramming, new List<string>{ "Output Relay 1" }) },
                { EFeature.Signal2, CreateFeature(EFeature.Signal2, EView.AnalogProgramming, new List<string>{ "Output Relay 2" }) },
                { EFeature.OCL, CreateFeature(EFeature.OCL, EView.AnalogProgramming, new List<string>{ "OCL", "Over Current Limit" }) },
                { EFeature.ENA, CreateFeature(EFeature.ENA, EView.AnalogProgramming, new List<string>{ "ENA", "Enable Function" }) },
                { EFeature.ENAP, CreateFeature(EFeature.ENAP, EView.AnalogProgramming, new List<string>{ "ENAPol", "Enable Function Polarity" }) },
                { EFeature.LocalRemote, CreateFeature(EFeature.LocalRemote, EView.AnalogProgramming, new List<string>{ "Local Remote Monitor" }) },
                { EFeature.PSOk, CreateFeature(EFeature.PSOk, EView.AnalogProgramming, new List<string>{ "Power Supply OK" }) },
                { EFeature.AnalogRange, CreateFeature(EFeature.AnalogRange, EView.AnalogProgramming, new List<string>{ "Analog Programming Range" }) },
                { EFeature.AnalogMode, CreateFeature(EFeature.AnalogMode, EView.AnalogProgramming, new List<string>{ "Analog Programming Mode" }) },
                { EFeature.SOP, CreateFeature(EFeature.SOP, EView.AnalogProgramming, new List<string>{ "Shut-Off Polarity", "SOP" }) },
			};
		}

		//------------------------------ Global Tab -----------------------------------
		private static IDictionary<EFeature, Feature> CreateGlobalFeaturets()
		{
			// Global commands. All six features appear in every model list, so these words are
			// offered for each handled series and language.
			return new Dictionary<EFeature, Feature>
			{
                { EFeature.GlobalVoltage, CreateFeature(EFeature.GlobalVoltage, EView.GlobalCommands, new List<string>{"Global Voltage" }) },
                { EFeature.GlobalCurrent, CreateFeature(EFeature.GlobalCurrent, EView.GlobalCommands, new List<string>{"Global Current" }) },
                { EFeature.GlobalOutput, CreateFeature(EFeature.GlobalOutput, EView.GlobalCommands, new List<string>{"Global Output" }) },
                { EFeature.GlobalSave, CreateFeature(EFeature.GlobalSave, EView.GlobalCommands, new List<string>{"Global Save" }) },
                { EFeature.GlobalRestore, CreateFeature(EFeature.GlobalRestore, EView.GlobalCommands, new List<string>{"Global Restore" }) },
                { EFeature.GlobalReset, CreateFeature(EFeature.GlobalReset, EView.GlobalCommands, new List<string>{"Global Reset" }) }
			};
		}

        //------------------------------ SlewRate Tab -----------------------------------
        private static IDictionary<EFeature, Feature> CreateSlewRateFeaturets()
        {
            // Slew-rate features, selected only by the GenesysPlusDC list for SCPI, Registers and
            // SDOPDO.
            return new Dictionary<EFeature, Feature>
            {
                { EFeature.SlewRateMode, CreateFeature(EFeature.SlewRateMode, EView.SlewRate, new List<string>{"Slew Rate Mode" }) },
                { EFeature.SlewRateVoltage, CreateFeature(EFeature.SlewRateVoltage, EView.SlewRate, new List<string>{"Slew Rate Voltage" }) },
                { EFeature.SlewRateCurrent, CreateFeature(EFeature.SlewRateCurrent, EView.SlewRate, new List<string>{"Slew Rate Current" }) }
            };
        }

        //------------------------------ InternalResistance Tab -----------------------------------
        private static IDictionary<EFeature, Feature> CreateInternalResistanceFeaturets()
        {

            // Internal-resistance features, selected only by the GenesysPlusDC list for SCPI,
            // Registers and SDOPDO.
            return new Dictionary<EFeature, Feature>
            {
                { EFeature.InternalResistanceValue, CreateFeature(EFeature.InternalResistanceValue, EView.InternalResistance, new List<string>{"Internal Resistance Value" }) },
                { EFeature.InternalResistanceState, CreateFeature(EFeature.InternalResistanceState, EView.InternalResistance, new List<string>{"Internal Resistance State" }) }
            };
        }

        //------------------------------ ConstantPower Tab -----------------------------------
        private static IDictionary<EFeature, Feature> CreateConstantPowerFeaturets()
        {

            // Constant-power features, selected only by the GenesysPlusDC list for SCPI, Registers
            // and SDOPDO.
            return new Dictionary<EFeature, Feature>
            {
                { EFeature.ConstantPowerState, CreateFeature(EFeature.ConstantPowerState, EView.ConstantPower, new List<string>{"Constant Power State" }) },
                { EFeature.ConstantPowerValue, CreateFeature(EFeature.ConstantPowerValue, EView.ConstantPower, new List<string>{"Constant Power Value" }) }
            };
        }

        //------------------------------ SAS Tab -----------------------------------
        private static IDictionary<EFeature, Feature> CreateSASFeaturets()
        {
            // Solar array simulator features. All five appear in every model list.
            return new Dictionary<EFeature, Feature>
            {
                { EFeature.SASState, CreateFeature(EFeature.SASState, EView.SAS, new List<string>{"Solar Array Simulator State" }) },
                { EFeature.VoltageOpenCircuit, CreateFeature(EFeature.VoltageOpenCircuit, EView.SAS, new List<string>{"Voltage Open Circuit" }) },
                { EFeature.VoltageMaxPower, CreateFeature(EFeature.VoltageMaxPower, EView.SAS, new List<string>{"Voltage Max Power" }) },
                { EFeature.CurrentShorCircuit, CreateFeature(EFeature.CurrentShorCircuit, EView.SAS, new List<string>{"Current Short Circuit" }) },
                { EFeature.CurrentMaxPower, CreateFeature(EFeature.CurrentMaxPower, EView.SAS, new List<string>{"Current Max Power" }) }
            };
        }

        //------------------------------ Miscellaneous Tab -----------------------------------
        private static IDictionary<EFeature, Feature> CreateMiscellaneousFeaturets()
		{
			// Miscellaneous device features. Several (Temperature, Blink, SenseMode, BoolMode,
			// Watchdog, Preload, DisplayTest) are selected only by the GenesysPlusDC list for
			// SCPI, Registers and SDOPDO, while RST, AutoRestart, AccessMode, SaveSetting and
			// StoreSetting are in every list.
			return new Dictionary<EFeature, Feature>
			{
				{ EFeature.RST, CreateFeature(EFeature.RST, EView.Miscellaneous, new List<string>{"Reset" }) },
				{ EFeature.LANRST, CreateFeature(EFeature.LANRST, EView.Miscellaneous, new List<string>{"LAN Reset" }) },
				{ EFeature.AutoRestart, CreateFeature(EFeature.AutoRestart, EView.Miscellaneous, new List<string>{ "Auto-Restart", "PON" }) },
				{ EFeature.Temperature, CreateFeature(EFeature.Temperature, EView.Miscellaneous, new List<string>{"Temperature" }) },
				{ EFeature.FactoryReset, CreateFeature(EFeature.FactoryReset, EView.Miscellaneous, new List<string>{ "Factory Reset", "FRST" }) },
				{ EFeature.Blink, CreateFeature(EFeature.Blink, EView.Miscellaneous, new List<string>{"Blink Identify" }) },
				{ EFeature.SenseMode, CreateFeature(EFeature.SenseMode, EView.Miscellaneous, new List<string>{"Sense Mode" }) },
				{ EFeature.BoolMode, CreateFeature(EFeature.BoolMode, EView.Miscellaneous, new List<string>{"Boolean Mode" }) },
				{ EFeature.Watchdog, CreateFeature(EFeature.Watchdog, EView.Miscellaneous, new List<string>{"Watchdog Timeout" }) },
				{ EFeature.AccessMode, CreateFeature(EFeature.AccessMode, EView.Miscellaneous, new List<string>{"Access Mode" }) },
				{ EFeature.Preload, CreateFeature(EFeature.Preload, EView.Miscellaneous, new List<string>{"Preload" }) },
				{ EFeature.SaveSetting, CreateFeature(EFeature.SaveSetting, EView.Miscellaneous, new List<string>{"Save power Supply Setting" }) },
				{ EFeature.StoreSetting, CreateFeature(EFeature.StoreSetting, EView.Miscellaneous, new List<string>{"Store power Supply Setting" }) },
				{ EFeature.DisplayFlash, CreateFeature(EFeature.DisplayFlash, EView.Miscellaneous, new List<string>{"Display Flash" }) },
				{ EFeature.DisplayTest, CreateFeature(EFeature.DisplayTest, EView.Miscellaneous, new List<string>{"Display Test" }) },
				{ EFeature.DisplayState, CreateFeature(EFeature.DisplayState, EView.Miscellaneous, new List<string>{"Display State" }) }
			};
		}

		//------------------------------ Different Models Features -----------------------------------

		private static IEnumerable<EFeature> GetGENESYSPlusFeatures(ELanguage language, EInterface eInterface)
		{
			// The empty starting set is what a language outside both branches returns, which
			// leaves this series with no words.
			HashSet<EFeature> modelFeaturesType = new HashSet<EFeature>();
			// SCPI, Registers and SDOPDO share one list, and only this branch reads eInterface.
			if (language == ELanguage.SCPI || language == ELanguage.Registers || language == ELanguage.SDOPDO)
			{
				modelFeaturesType = new HashSet<EFeature>
						{
							EFeature.Voltage,
							EFeature.Current,
							EFeature.Output,
							EFeature.Control,
							EFeature.OVP,
							EFeature.UVP,
							EFeature.UVL,
							EFeature.FB,
							EFeature.FBD,
							EFeature.Terminal,
							EFeature.Waveform,
							EFeature.Sequencer,
							EFeature.ILC,
							EFeature.Signal1,
							EFeature.Signal2,
							EFeature.LocalRemote,
							EFeature.AnalogRange,
							EFeature.AnalogMode,
							EFeature.ENA,
							EFeature.ENAP,
							EFeature.OCL,
							EFeature.RST,
							EFeature.Temperature,
							EFeature.FactoryReset,
							EFeature.Blink,
							EFeature.SenseMode,
							EFeature.BoolMode,
							EFeature.AutoRestart,
							EFeature.AccessMode,
							EFeature.Watchdog,
							EFeature.Preload,
							EFeature.SaveSetting,
							EFeature.StoreSetting,
							EFeature.DisplayState,
							EFeature.DisplayFlash,
							EFeature.DisplayTest,
							EFeature.PSOk,
                            EFeature.GlobalVoltage,
                            EFeature.GlobalCurrent,
                            EFeature.GlobalOutput,
                            EFeature.GlobalSave,
                            EFeature.GlobalRestore,
                            EFeature.GlobalReset,
                            EFeature.SlewRateMode,
                            EFeature.SlewRateVoltage,
                            EFeature.SlewRateCurrent,
                            EFeature.InternalResistanceState,
                            EFeature.InternalResistanceValue,
                            EFeature.ConstantPowerState,
                            EFeature.ConstantPowerValue,                          
                            EFeature.SASState,
                            EFeature.VoltageMaxPower,
                            EFeature.VoltageOpenCircuit,
                            EFeature.CurrentShorCircuit,
                            EFeature.CurrentMaxPower
                };

				// LAN Reset is offered only over a LAN connection and only for the SCPI, Registers
				// and SDOPDO languages.
				if (eInterface == EInterface.LAN)
				{
					modelFeaturesType.Add(EFeature.LANRST);
				}
				
			}
			else if (language == ELanguage.GEN)
			{
				// The GEN list leaves out the sequencer, slew-rate, internal-resistance,
				// constant-power and OCL features that the first branch includes. It never adds
				// LANRST, whatever the interface.
				modelFeaturesType = new HashSet<EFeature>
						{
							EFeature.Voltage,
							EFeature.Current,
							EFeature.Output,
							EFeature.Control,
							EFeature.OVP,
							EFeature.UVP,
							EFeature.UVL,
							EFeature.FB,
							EFeature.FBD,
							EFeature.Terminal,
							EFeature.Waveform,
							EFeature.ILC,
							EFeature.Signal1,
							EFeature.Signal2,
							EFeature.LocalRemote,
							EFeature.AnalogRange,
							EFeature.AnalogMode,
							EFeature.ENA,
							EFeature.ENAP,
							EFeature.RST,
							EFeature.FactoryReset,
							EFeature.AccessMode,
							EFeature.AutoRestart,
							EFeature.SaveSetting,
							EFeature.StoreSetting,
                            EFeature.GlobalVoltage,
                            EFeature.GlobalCurrent,
                            EFeature.GlobalOutput,
                            EFeature.GlobalSave,
                            EFeature.GlobalRestore,
                            EFeature.GlobalReset,
                            EFeature.SASState,
                            EFeature.VoltageMaxPower,
                            EFeature.VoltageOpenCircuit,
                            EFeature.CurrentShorCircuit,
                            EFeature.CurrentMaxPower
                };
			}

			// Returns the set for the chosen branch; the caller checks only for null, so an empty
			// set still produces empty maps.
			return modelFeaturesType;
		}

		/// <summary>
		/// The Z series supports only the SCPI and GEN languages; any other language gives an empty
		/// set, so no words are offered.
		/// </summary>
		private static IEnumerable<EFeature> GetZPlusFeatures(ELanguage language)
		{
			// Stays empty for any language other than SCPI and GEN.
			HashSet<EFeature> modelFeaturesType = new HashSet<EFeature>();
			if (language == ELanguage.SCPI)
			{
				// Only this ZPlus list includes ClearFaults, Sequencer, DisplayState and
				// DisplayFlash.
				modelFeaturesType = new HashSet<EFeature>
					{
						EFeature.Voltage,
						EFeature.Current,
						EFeature.Output,
						EFeature.Control,
						EFeature.OVP,
						EFeature.UVP,
						EFeature.UVPD,
						EFeature.ClearFaults,
						EFeature.UVL,
						EFeature.FB,
						EFeature.FBD,
						EFeature.Terminal,
						EFeature.Waveform,
						EFeature.Sequencer,
						EFeature.ILC,
						EFeature.Signal1,
						EFeature.Signal2,
						EFeature.LocalRemote,
						EFeature.RST,
						EFeature.AutoRestart,
						EFeature.AccessMode,
						EFeature.SaveSetting,
						EFeature.StoreSetting,
						EFeature.DisplayState,
						EFeature.DisplayFlash,
                        EFeature.GlobalVoltage,
                        EFeature.GlobalCurrent,
                        EFeature.GlobalOutput,
                        EFeature.GlobalSave,
                        EFeature.GlobalRestore,
                        EFeature.GlobalReset,
                        EFeature.SASState,
                        EFeature.VoltageMaxPower,
                        EFeature.VoltageOpenCircuit,
                        EFeature.CurrentShorCircuit,
                        EFeature.CurrentMaxPower
                };
			}
			else if (language == ELanguage.GEN)
			{
				// Unlike the SCPI list, this one adds SOP and FactoryReset and leaves out
				// ClearFaults, Sequencer and the display features.
				modelFeaturesType = new HashSet<EFeature>
					{
						EFeature.Voltage,
						EFeature.Current,
						EFeature.Output,
						EFeature.Control,
						EFeature.OVP,
						EFeature.UVP,
						EFeature.UVPD,
						EFeature.UVL,
						EFeature.FB,
						EFeature.FBD,
						EFeature.Terminal,
						EFeature.Waveform,
						EFeature.ILC,
						EFeature.Signal1,
						EFeature.Signal2,
						EFeature.LocalRemote,
						EFeature.SOP,
						EFeature.RST,
						EFeature.AutoRestart,
						EFeature.FactoryReset,
						EFeature.AccessMode,
						EFeature.SaveSetting,
						EFeature.StoreSetting,
                        EFeature.GlobalVoltage,
                        EFeature.GlobalCurrent,
                        EFeature.GlobalOutput,
                        EFeature.GlobalSave,
                        EFeature.GlobalRestore,
                        EFeature.GlobalReset,
                        EFeature.SASState,
                        EFeature.VoltageMaxPower,
                        EFeature.VoltageOpenCircuit,
                        EFeature.CurrentShorCircuit,
                        EFeature.CurrentMaxPower
                };
			}

			// Returns the branch's set, or the empty starting set for other languages.
			return modelFeaturesType;
		}

		/// <summary>
		/// The G series supports only the SCPI and GEN languages; any other language gives an empty
		/// set.
		/// </summary>
		private static IEnumerable<EFeature> GetGENESYSFeatures(ELanguage language)
		{
			// Stays empty for any language other than SCPI and GEN.
			HashSet<EFeature> modelFeaturesType = new HashSet<EFeature>();
			if (language == ELanguage.SCPI)
			{
				// The smallest SCPI list: it has no UVP, FBD, analog-programming or display
				// features.
				modelFeaturesType = new HashSet<EFeature>
					{
						EFeature.Voltage,
						EFeature.Current,
						EFeature.Output,
						EFeature.Control,
						EFeature.OVP,
						EFeature.UVL,
						EFeature.FB,
						EFeature.Terminal,
						EFeature.Waveform,
						EFeature.RST,
						EFeature.AutoRestart,
						EFeature.AccessMode,
						EFeature.SaveSetting,
						EFeature.StoreSetting,
                        EFeature.GlobalVoltage,
                        EFeature.GlobalCurrent,
                        EFeature.GlobalOutput,
                        EFeature.GlobalSave,
                        EFeature.GlobalRestore,
                        EFeature.GlobalReset,
                        EFeature.SASState,
                        EFeature.VoltageMaxPower,
                        EFeature.VoltageOpenCircuit,
                        EFeature.CurrentShorCircuit,
                        EFeature.CurrentMaxPower
                };
			}
			else if (language == ELanguage.GEN)
			{
				// The same as the SCPI list except that it adds FBD.
				modelFeaturesType = new HashSet<EFeature>
					{
						EFeature.Voltage,
						EFeature.Current,
						EFeature.Output,
						EFeature.Control,
						EFeature.OVP,
						EFeature.UVL,
						EFeature.FB,
						EFeature.FBD,
						EFeature.Terminal,
						EFeature.Waveform,
						EFeature.RST,
						EFeature.AccessMode,
						EFeature.AutoRestart,
						EFeature.SaveSetting,
						EFeature.StoreSetting,
                        EFeature.GlobalVoltage,
                        EFeature.GlobalCurrent,
                        EFeature.GlobalOutput,
                        EFeature.GlobalSave,
                        EFeature.GlobalRestore,
                        EFeature.GlobalReset,
                        EFeature.SASState,
                        EFeature.VoltageMaxPower,
                        EFeature.VoltageOpenCircuit,
                        EFeature.CurrentShorCircuit,
                        EFeature.CurrentMaxPower
                };
			}

			// Returns the branch's set, or the empty starting set for other languages.
			return modelFeaturesType;
		}
        #endregion ModelWords
    }
}
