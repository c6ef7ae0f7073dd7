using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Models.Sequencer;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.UserMessages;
using FenleVik.CoreHelpers.Files;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using Point = VirtualControlPanel.CrossPlatform.Models.Sequencer.Point;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer
{
    internal abstract partial class BaseSequencerViewModel : BaseDCViewModel
    {
        #region Members 

        #region Constants

        #region Const double

        /// <summary>
        /// The graph edgemargin
        /// </summary>
        private const double GraphEdgeMargin = 1.1;

        #endregion

        #region Const string

        #region Title

        /// <summary>
        /// The unknown sequence mode title
        /// </summary>
        private const string UnknownSequenceModeTitle = "TIME\\DWELL";

        #endregion

        #region Name

        /// <summary>
        /// The name
        /// </summary>
        private const string Name = "Sequencer";
        #endregion

        #region Files

        /// <summary>
        /// The file filters
        /// </summary>
        private const string FileFilters = "TXT Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv|EXCEL Files (*.xlsx)|*.xlsx|All files (*.*)|*.*";

        /// <summary>
        /// The txtextension
        /// </summary>
        private const string TXTExtension = ".txt";

        /// <summary>
        /// The csvextension
        /// </summary>
        private const string CSVExtension = ".csv";

        /// <summary>
        /// The exceln ew extension
        /// </summary>
        private const string EXCELNewExtension = ".xlsx";

        /// <summary>
        /// The excel old extension
        /// </summary>
        private const string EXCELOldExtension = ".xls";

        #endregion

        #region Properties

        /// <summary>
        /// The sequence property
        /// </summary>
        private const string SequenceProperty = "sequence";

        /// <summary>
        /// The fix parameter property
        /// </summary>
        private const string FixParameterProperty = "fix_parameter";

        /// <summary>
        /// The value property
        /// </summary>
        private const string ValueProperty = "value";

        /// <summary>
        /// The parameters property
        /// </summary>
        private const string ParametersProperty = "parameters";

        /// <summary>
        /// The times property
        /// </summary>
        private const string TimesProperty = "times";

        /// <summary>
        /// The step property
        /// </summary>
        private const string StepProperty = "step";

        /// <summary>
        /// The counter property
        /// </summary>
        private const string CounterProperty = "counter";

        /// <summary>
        /// The continuous property
        /// </summary>
        private const string ContinuousProperty = "continuous";

        /// <summary>
        /// The TTL TRG property
        /// </summary>
        private const string TTLTrgProperty = "ttltrg";

        /// <summary>
        /// The trg SRC property
        /// </summary>
        private const string TrgSrcProperty = "trgsrc";

        /// <summary>
        /// The trg delete property
        /// </summary>
        private const string TrgDelProperty = "trgdel";


        #endregion

        #region Errors
        /// <summary>
        /// The out of rang error code
        /// </summary>
        protected const string OutOffRangeError = "-222";

        /// <summary>
        /// The data MTPY error code
        /// </summary>
        protected const string DataEmptyErrorCode = "-286";
        #endregion

        #region Parameters

        #region Parameter name

        /// <summary>
        /// The voltage txt
        /// </summary>
        protected const string VoltageTxt = "Voltage [V]";

        /// <summary>
        /// The current txt
        /// </summary>
        protected const string CurrentTxt = "Current [A]";

        #endregion

        #region Properties

        /// <summary>
        /// The volt property
        /// </summary>
        private const string VoltProperty = "volt";

        /// <summary>
        /// The voltage property
        /// </summary>
        private const string VoltageProperty = "voltage";

        /// <summary>
        /// The curr property
        /// </summary>
        private const string CurrProperty = "curr";

        /// <summary>
        /// The current property
        /// </summary>
        private const string CurrentProperty = "current";


        #endregion

        #endregion

        #region Axis

        #region Axis title

        /// <summary>
        /// The parameter txt
        /// </summary>
        private const string ParameterTxt = "PARAMETER";

        /// <summary>
        /// The list dwell txt
        /// </summary>
        protected const string ListDwellTxt = "DWELL[sec.]";

        /// <summary>
        /// The wave time txt
        /// </summary>
        private const string WaveTimeTxt = "TIME[sec.]";

        #endregion

        #endregion

        #region Cells number

        /// <summary>
        /// The cell1
        /// </summary>
        private const string Cell1 = "1";

        /// <summary>
        /// The cell2
        /// </summary>
        private const string Cell2 = "2";

        /// <summary>
        /// The cell3
        /// </summary>
        private const string Cell3 = "3";

        /// <summary>
        /// The cell4
        /// </summary>
        private const string Cell4 = "4";
        #endregion


        #region Modes Names

        #region Sequence

        /// <summary>
        /// The list txt
        /// </summary>
        private const string ListTxt = "List";

        /// <summary>
        /// The wave txt
        /// </summary>
        private const string WaveTxt = "Wave";

        /// <summary>
        /// The custom txt
        /// </summary>
        private const string CustomTxt = "Custom";

        #endregion

        #region Counter

        /// <summary>
        /// The infinity parameter
        /// </summary>
        private const string InfinityParameter = "infinity";

        /// <summary>
        /// The inf parameter
        /// </summary>
        private const string InfParameter = "inf";

        #endregion

        #region Fix parameter

        /// <summary>
        /// The none number parameter
        /// </summary>
        protected const string NoneNumParameter = "0";

        /// <summary>
        /// The none text parameter
        /// </summary>
        protected const string NoneTxtParameter = "none";

        /// <summary>
        /// The list number parameter
        /// </summary>
        protected const string ListNumParameter = "1";

        /// <summary>
        /// The list text parameter
        /// </summary>
        protected const string ListTxtParameter = "list";

        /// <summary>
        /// The wave number parameter
        /// </summary>
        protected const string WaveNumParameter = "2";

        /// <summary>
        /// The wave text parameter
        /// </summary>
        protected const string WaveTxtParameter = "wave";

        #endregion

        #region Trigger source

        /// <summary>
        /// The bus parameter
        /// </summary>
        private const string BUSParameter = "bus";

        /// <summary>
        /// The ext parameter
        /// </summary>
        private const string EXTParameter = "ext";

        #endregion

        #region TTLTrig

        /// <summary>
        /// The auto parameter
        /// </summary>
        protected const string AutoParameter = "auto";

        /// <summary>
        /// The once parameter
        /// </summary>
        protected const string OnceParameter = "once";

        /// <summary>
        /// The TTLT TRIG parameter text
        /// </summary>
        private const string TTLTTRIGParameterTxt = "trig";

        /// <summary>
        /// The TTLT FSTR parameter text
        /// </summary>
        private const string TTLTFSTRParameterTxt = "fstr";

        /// <summary>
        /// The TTLT off parameter text
        /// </summary>
        private const string TTLTOFFParameterTxt = "off";

        /// <summary>
        /// The TTLT TRIG parameter int
        /// </summary>
        private const string TTLTTRIGParameterInt = "2";

        /// <summary>
        /// The TTLT FSTR parameter int
        /// </summary>
        private const string TTLTFSTRParameterInt = "1";

        /// <summary>
        /// The TTLT off parameter int
        /// </summary>
        private const string TTLTOFFParameterInt = "0";

        #endregion

        #region Continuous
        /// <summary>
        /// The continuous on number parameter
        /// </summary>
        private const string ContinuousOnNumParameter = "1";

        /// <summary>
        /// The continuous on text parameter
        /// </summary>
        private const string ContinuousOnTxtParameter = "on";

        /// <summary>
        /// The continuous off number parameter
        /// </summary>
        private const string ContinuousOffNumParameter = "0";

        /// <summary>
        /// The continuous off text parameter
        /// </summary>
        private const string ContinuousOffTxtParameter = "off";
        #endregion

        #endregion

        #region Numbers

        /// <summary>
        /// The maximum time
        /// </summary>
        protected const double MaxTime = 129600.0;

        /// <summary>
        /// The minimum time
        /// </summary>
        protected const double MinTime = 0.001;

        /// <summary>
        /// The maximum dwell
        /// </summary>
        protected const double MaxDwell = 129600.0;

        /// <summary>
        /// The minimum dwell
        /// </summary>
        protected const double MinDwell = 0.001;

        /// <summary>
        /// The minimumpointstodraw
        /// </summary>
        private const int MinimumPointstoDraw = 1;

        /// <summary>
        /// The number of digits after period
        /// </summary>
        private const int NumberOfDigitsAfterPeriod = 2;

        /// <summary>
        /// The maximum number of rows in file
        /// </summary>
        private const int MaxNumberOfRowsInFile = 11;

        /// <summary>
        /// The biggest number with2digits
        /// </summary>
        private const int BiggestNumberWith2Digits = 99;

        /// <summary>
        /// The maximum iteration
        /// </summary>
        private const int MaxIteration = 9999;
        #endregion

        #endregion

        #endregion

        #region Private members

        #region Limits

        /// <summary>
        /// The maximum chart voltage
        /// </summary>
        private double MaxChartVoltage;

        /// <summary>
        /// The maximum chart current
        /// </summary>
        private double MaxChartCurrent;

        #endregion

        /// <summary>
        /// The updatecustomseries
        /// </summary>
        private Mutex updateCustomSeries;

        /// <summary>
        /// The numberofcells
        /// </summary>
        private int NumberOfCells;

        /// <summary>
        /// The waveform list table
        /// </summary>
        private ObservableCollection<Point> waveformListTable;
        
        #endregion

        #region Protected memebers

        #region Limits

        /// <summary>
        /// The maximum voltage
        /// </summary>
        protected string MaxVoltage;

        /// <summary>
        /// The minimum voltage
        /// </summary>
        protected string MinVoltage;

        /// <summary>
        /// The maximum current
        /// </summary>
        protected string MaxCurrent;

        /// <summary>
        /// The minimum current
        /// </summary>
        protected string MinCurrent;

        #endregion

        #region Memory

        /// <summary>
        /// The cell to store
        /// </summary>
        protected string CellToStore;

        #endregion
        #region Limit

        /// <summary>
        /// The maximum trigger delay
        /// </summary>
        protected double MaxTriggerDelay;

        /// <summary>
        /// The minimum trigger delay
        /// </summary>
        protected double MinTriggerDelay;

        #endregion

        /// <summary>
        /// The sequencer chart
        /// </summary>
        public SequencerChartViewModel SequencerChart { get; protected set; }

        /// <summary>
        /// The real time chart
        /// </summary>
        public SequencerRealTimeChartViewModel RealTimeChart { get; protected set; }

        /// <summary>
        /// The waveform table service
        /// </summary>
        protected IWaveformTableService waveformTableService;

        #endregion

        #region Binding members

        #region Charts members

        /// <summary>
        /// The sequencer static chart mode
        /// </summary>
        private bool sequencerStaticChartMode;

        /// <summary>
        /// The sequencer real time chart mode
        /// </summary>
        private bool sequencerRealTimeChartMode;

        #endregion

        #region Axis

        #region Title

        /// <summary>
        /// The time title
        /// </summary>
        private string timeTitle;

        /// <summary>
        /// The parameter title
        /// </summary>
        private string parameterTitle;

        #endregion

        #region Limits

        /// <summary>
        /// The initiate enabled
        /// </summary>
        private bool initiateEnabled;

        /// <summary>
        /// The maximum value parameter
        /// </summary>
        private double maxValueParameter;

        /// <summary>
        /// The value cell tool tip
        /// </summary>
        private string valueCellToolTip;

        /// <summary>
        /// The maximum time parameter
        /// </summary>
        private double maxTimeParameter;

        /// <summary>
        /// The minimum time parameter
        /// </summary>
        private double minTimeParameter;

        /// <summary>
        /// The time cell tool tip
        /// </summary>
        private string timeCellToolTip;

        /// <summary>
        /// The data grid table enabled
        /// </summary>
        private bool dataGridTableEnabled;

        /// <summary>
        /// The load sequence enable
        /// </summary>
        private bool loadSequenceEnable;
        #endregion

        #endregion

        #region Sequence

        /// <summary>
        /// The list mode
        /// </summary>
        private bool listMode;

        /// <summary>
        /// The wave mode
        /// </summary>
        private bool waveMode;
        #endregion

        #region Fix parameter

        /// <summary>
        /// The fix mode
        /// </summary>
        private bool fixMode;

        /// <summary>
        /// The fix value visibility
        /// </summary>
        private Visibility fixValueVisibility;

        /// <summary>
        /// The fix parameter
        /// </summary>
        private string fixParameter;

        #endregion

        #region Visibility

        #region Max screen

        /// <summary>
        /// The visibility mode
        /// </summary>
        private Visibility lightSequenceModeVisibility;

        #endregion

        #region Min screen

        /// <summary>
        /// The monitor visibility mode
        /// </summary>
        private Visibility fullSequenceModeVisibility;

        #endregion

        #endregion

        #region Modes

        #region Trigger

        #region TTLTRG

        /// <summary>
        /// The TTLT off mode
        /// </summary>
        private bool tTLTOFFMode;

        /// <summary>
        /// The TTLT FSTR mode
        /// </summary>
        private bool tTLTFSTRMode;

        /// <summary>
        /// The TTLT TRIG mode
        /// </summary>
        private bool tTLTTRIGMode;

        #endregion

        #region Step

        /// <summary>
        /// The automatic mode
        /// </summary>
        private bool autoMode;

        /// <summary>
        /// The once mode
        /// </summary>
        private bool onceMode;

        /// <summary>
        /// The step mode enabled
        /// </summary>
        private bool stepModeEnabled;

        #endregion

        #endregion

        #region Parameter

        #region Parameter Mode

        /// <summary>
        /// The voltage mode
        /// </summary>
        private bool voltageMode;

        /// <summary>
        /// The current mode
        /// </summary>
        private bool currentMode;

        #endregion


        #region Trigger source

        /// <summary>
        /// The bus mode
        /// </summary>
        private bool bUSMode;

        /// <summary>
        /// The ext mode
        /// </summary>
        private bool eXTMode;

        #endregion

        #region Continuous

        /// <summary>
        /// The continuous off mode
        /// </summary>
        private bool continuousOffMode;

        /// <summary>
        /// The continuous on mode
        /// </summary>
        private bool continuousOnMode;

        #endregion


        #endregion

        #region Remote controlled

        /// <summary>
        /// The counter
        /// </summary>
        private string counter;

        /// <summary>
        /// The counter enabled
        /// </summary>
        private bool counterEnabled;

        /// <summary>
        /// The trigger delay
        /// </summary>
        private string triggerDelay;

        /// <summary>
        /// The continuos
        /// </summary>
        private string continuos;

        #endregion

        #region Memory

        /// <summary>
        /// The read enable
        /// </summary>
        private bool readEnable;

        /// <summary>
        /// The store enable
        /// </summary>
        private bool storeEnable;

        /// <summary>
        /// The store visibility
        /// </summary>
        private Visibility storeVisibility;
        #endregion

        #region Running staus command

        /// <summary>
        /// The sequencer running on
        /// </summary>
        private bool sequencerRunningOn;

        /// <summary>
        /// The sequencer running off
        /// </summary>
        private bool sequencerRunningOff;

        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// The clear table command
        /// </summary>
        private ICommand clearTableCommand;

        /// <summary>
        /// The show sequencer command
        /// </summary>
        private ICommand showSequencerCommand;

        /// <summary>
        /// The show real time command
        /// </summary>
        private ICommand showRealTimeCommand;

        /// <summary>
        /// The load wave from file command
        /// </summary>
        private ICommand loadWaveFromFileCommand;

        /// <summary>
        /// The save wave to file command
        /// </summary>
        private ICommand saveWaveToFileCommand;

        /// <summary>
        /// The read waveform setting command
        /// </summary>
        private ICommand readWaveformSettingCommand;

        /// <summary>
        /// The write waveform setting command
        /// </summary>
        private ICommand writeWaveformSettingCommand;

        /// <summary>
        /// The trigger command
        /// </summary>
        private ICommand triggerCommand;

        /// <summary>
        /// The abort command
        /// </summary>
        private ICommand abortCommand;

        #region Load

        /// <summary>
        /// The load1 command
        /// </summary>
        private ICommand load1Command;

        /// <summary>
        /// The load2 command
        /// </summary>
        private ICommand load2Command;

        /// <summary>
        /// The load3 command
        /// </summary>
        private ICommand load3Command;

        /// <summary>
        /// The load4 command
        /// </summary>
        private ICommand load4Command;

        #endregion

        #region Store

        /// <summary>
        /// The store1 command
        /// </summary>
        private ICommand store1Command;

        /// <summary>
        /// The store2 command
        /// </summary>
        private ICommand store2Command;

        /// <summary>
        /// The store3 command
        /// </summary>
        private ICommand store3Command;

        /// <summary>
        /// The store4 command
        /// </summary>
        private ICommand store4Command;

        #endregion


        /// <summary>
        /// The selection changed command
        /// </summary>
        private ICommand selectionChangedCommand;

        #endregion

        /// <summary>
        /// The pointstospliter
        /// </summary>
        private readonly char[] PointsSpliter = new char[] { ',' };

        /// <summary>
        /// The decinalpointspliter
        /// </summary>
        private readonly char[] DecinalPointSpliter = new char[] { '.' };

        /// <summary>
        /// The roww spliter
        /// </summary>
        private readonly char[] RowSpliter = new char[] { ' ' };

        /// <summary>
        /// The excel column spliter
        /// </summary>
        private readonly char ExcelColumnSpliter = ',';

        #endregion

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseSequencerViewModel"/> class.
        /// </summary>
        /// <param name="waveformTableService">The wavefrom table service.</param>
        /// <param name="NumberOfCells">The number of cells.</param>
        public BaseSequencerViewModel(IWaveformTableService waveformTableService, int NumberOfCells)
        {
            // Builds the shared sequencer screen state. NumberOfCells fixes the table length.
            // Every loop over the table that uses NumberOfCells assumes the table holds at least
            // that many rows.
            this.waveformTableService = waveformTableService;
            this.NumberOfCells = NumberOfCells;
            TabName = Name;
            RealTimeChart = FenleVik.CoreHelpers.BootstrapCore.ContainerManager.Resolve<SequencerRealTimeChartViewModel>();
            // The product limits arrive as strings. If one fails to parse, its chart maximum stays
            // at 0, so the real-time axis for that quantity collapses.
            string maxVoltage = Product.GetMaxVoltage();
            string maxCurrent = Product.GetMaxCurrent();
            double tmpMaxVoltage;
            if (double.TryParse(maxVoltage, out tmpMaxVoltage))
            {
                // Adds ten percent of headroom so the top of the trace is not clipped. For
                // example, a 60 V supply gives a 66 V axis.
                MaxChartVoltage = tmpMaxVoltage * GraphEdgeMargin;
            }
            double tmpMaxCurrent;
            if (double.TryParse(maxCurrent, out tmpMaxCurrent))
            {
                MaxChartCurrent = tmpMaxCurrent * GraphEdgeMargin;
            }
        }

        /// <summary>
        /// Gets the fix parameter propertry.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetFixParameterPropertry()
        {
            // The base class has no fixed-parameter field. Subclasses that support fixed mode
            // override this trio; otherwise fixed mode never reports active.
            return null;
        }
        /// <summary>
        /// Sets the fix parameter property.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns></returns>
        protected virtual bool SetFixParameterProperty(string Value)
        {
            return false;
        }
        /// <summary>
        /// Determines whether [is fix mode].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is fix mode]; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsFixMode()
        {
            return false;
        }

        #region Charts

        /// <summary>
        /// Gets or sets a value indicating whether [sequencer static chart mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [sequencer static chart mode]; otherwise, <c>false</c>.
        /// </value>
        public bool SequencerStaticChartMode
        {
            get
            {
                return sequencerStaticChartMode;
            }
            set
            {
                // The two chart flags are kept mutually exclusive. Setting one to true clears the
                // other, but setting one to false leaves both false.
                sequencerStaticChartMode = value;
                if (value)
                {
                    SequencerRealTimeChartMode = false;
                }
                OnPropertyChanged("SequencerStaticChartMode");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [sequencer real time chart mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [sequencer real time chart mode]; otherwise, <c>false</c>.
        /// </value>
        public bool SequencerRealTimeChartMode
        {
            get
            {
                return sequencerRealTimeChartMode;
            }
            set
            {
                sequencerRealTimeChartMode = value;
                if (value)
                {
                    SequencerStaticChartMode = false;
                }
                OnPropertyChanged("SequencerRealTimeChartMode");
            }
        }
        #endregion

        #region Axis

        /// <summary>
        /// Gets or sets the time title.
        /// </summary>
        /// <value>
        /// The time title.
        /// </value>
        public string TimeTitle
        {
            get
            {
                return timeTitle;
            }
            set
            {
                timeTitle = value;
                OnPropertyChanged("TimeTitle");
            }
        }
        /// <summary>
        /// Gets or sets the parameter title.
        /// </summary>
        /// <value>
        /// The parameter title.
        /// </value>
        public string ParameterTitle
        {
            get
            {
                return parameterTitle;
            }
            set
            {
                parameterTitle = value;
                OnPropertyChanged("ParameterTitle");
                // SequencerChart must be assigned before this setter runs. InitialClass sets
                // ParameterTitle, so a subclass has to create the chart first or this call
                // dereferences null.
                SequencerChart.SetParameterAxisTitle(ParameterTitle);
            }
        }
        #endregion

        #region Limits

        #region InitiateEnabled

        /// <summary>
        /// Gets or sets a value indicating whether [initiate enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [initiate enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool InitiateEnabled
        {
            get
            {
                return initiateEnabled;
            }
            set
            {
                // Turning initiation on is only a request. It is granted in fixed mode, or when at
                // least one row has both a parameter and a time. Otherwise it stays off, so an
                // empty table can never be started.
                if (!value)
                {
                    initiateEnabled = false;
                }
                else
                {
                    if (IsFixMode())
                    {
                        initiateEnabled = true;
                    }
                    else if (WaveformListTable.Any((_point) => !string.IsNullOrEmpty(_point.Parameter) && !string.IsNullOrEmpty(_point.Time)))
                    {
                        initiateEnabled = true;
                    }
                    else
                    {
                        initiateEnabled = false;
                    }
                }
                OnPropertyChanged("InitiateEnabled");
            }
        }

        #endregion

        #region MaxValueParameter
        /// <summary>
        /// Gets or sets the maximum value parameter.
        /// </summary>
        /// <value>
        /// The maximum parameter.
        /// </value>
        public double MaxValueParameter
        {
            get
            {
                return maxValueParameter;
            }
            set
            {
                maxValueParameter = value;
                OnPropertyChanged("MaxValueParameter");
            }
        }
        #endregion

        #region ValueCellToolTip

        /// <summary>
        /// Gets or sets the value cell tool tip.
        /// </summary>
        /// <value>
        /// The value cell tool tip.
        /// </value>
        public string ValueCellToolTip
        {
            get
            {
                return valueCellToolTip;
            }
            set
            {
                valueCellToolTip = value;
                OnPropertyChanged("ValueCellToolTip");
            }
        }
        #endregion

        #region Time
        /// <summary>
        /// Gets or sets the maximum time parameter.
        /// </summary>
        /// <value>
        /// The maximum parameter.
        /// </value>
        public double MaxTimeParameter
        {
            get
            {
                return maxTimeParameter;
            }
            set
            {
                maxTimeParameter = value;
                OnPropertyChanged("MaxTimeParameter");
            }
        }
        /// <summary>
        /// Gets or sets the minimum time parameter.
        /// </summary>
        /// <value>
        /// The minimum parameter.
        /// </value>
        public double MinTimeParameter
        {
            get
            {
                return minTimeParameter;
            }
            set
            {
                minTimeParameter = value;
                OnPropertyChanged("MinTimeParameter");
            }
        }
        #endregion

        #region TimeCellToolTip

        /// <summary>
        /// Gets or sets the time cell tool tip.
        /// </summary>
        /// <value>
        /// The time cell tool tip.
        /// </value>
        public string TimeCellToolTip
        {
            get
            {
                return timeCellToolTip;
            }
            set
            {
                timeCellToolTip = value;
                OnPropertyChanged("TimeCellToolTip");
            }
        }

        #endregion

        #region DataGridTableEnabled

        /// <summary>
        /// Gets or sets a value indicating whether [data grid table enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [data grid table enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool DataGridTableEnabled
        {
            get
            {
                return dataGridTableEnabled;
            }
            set
            {
                dataGridTableEnabled = value;
                OnPropertyChanged("DataGridTableEnabled");
            }
        }
        #endregion

        #region LoadSequenceEnable

        /// <summary>
        /// Gets or sets a value indicating whether [load sequence enable].
        /// </summary>
        /// <value>
        /// <c>true</c> if [load sequence enable]; otherwise, <c>false</c>.
        /// </value>
        public bool LoadSequenceEnable
        {
            get
            {
                return loadSequenceEnable;
            }
            set
            {
                loadSequenceEnable = value;
                OnPropertyChanged("LoadSequenceEnable");
            }
        }
        #endregion
        #endregion

        #region Sequence

        #region List mode

        /// <summary>
        /// Gets or sets a value indicating whether [list mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [list mode]; otherwise, <c>false</c>.
        /// </value>
        public bool ListMode
        {
            get
            {
                return listMode;
            }
            set
            {
                // List, Wave and Fix behave like radio buttons. Setting one true clears the other
                // two. Setting the current one false is ignored unless another is already true, so
                // the group is never left with none selected by a plain uncheck.
                if (value)
                {
                    listMode = value;
                    FixMode = false;
                    WaveMode = false;
                }
                else if (!value && listMode)
                {
                    if (FixMode || WaveMode)
                    {
                        listMode = value;
                    }
                }
                OnPropertyChanged("ListMode");
                if (listMode)
                {
                    // List mode reinterprets the time column as dwell per step. The column limits,
                    // tooltip and chart are switched together, then redrawn so existing rows are
                    // shown as a list.
                    SequencerChart.SetSeriesTitle("Custom-List");
                    TimeTitle = ListDwellTxt;
                    TimeCellToolTip = UserWarnings.DwellValuesRange + MinDwell.ToString() +
                        "~" + MaxDwell.ToString();
                    MaxTimeParameter = MaxDwell;
                    MinTimeParameter = MinDwell;
                    DrawSequence();
                }
            }
        }
        #endregion

        #region Wave mode

        /// <summary>
        /// Gets or sets a value indicating whether [wave mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [wave mode]; otherwise, <c>false</c>.
        /// </value>
        public bool WaveMode
        {
            get
            {
                return waveMode;
            }
            set
            {
                if (value)
                {
                    waveMode = value;
                    FixMode = false;
                    ListMode = false;
                }
                else if (!value && waveMode)
                {
                    if (FixMode || ListMode)
                    {
                        waveMode = value;
                    }
                }
                OnPropertyChanged("WaveMode");
                if (waveMode)
                {
                    // Wave mode treats the time column as ramp time. The limits share the same
                    // numeric range as dwell, but the tooltip and series title differ.
                    SequencerChart.SetSeriesTitle("Custom-Wave");
                    TimeTitle = WaveTimeTxt;
                    TimeCellToolTip = UserWarnings.TimeValuesRange + MinTime.ToString() +
                        "~" + MaxTime.ToString();
                    MaxTimeParameter = MaxTime;
                    MinTimeParameter = MinTime;
                    DrawSequence();
                }
            }
        }
        #endregion

        #endregion

        #region Fix parameter

        #region Fix mode

        /// <summary>
        /// Gets or sets a value indicating whether [fix mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [fix mode]; otherwise, <c>false</c>.
        /// </value>
        public bool FixMode
        {
            get
            {
                return fixMode;
            }
            set
            {
                if (value)
                {
                    fixMode = value;
                    WaveMode = false;
                    ListMode = false;
                }
                else if (!value && fixMode)
                {
                    // Leaving fixed mode disables initiation until the table is re-evaluated.
                    // Fixed mode was the only thing that allowed initiation with an empty table.
                    InitiateEnabled = false;
                    if (WaveMode || ListMode)
                    {
                        fixMode = value;
                    }
                }
                // This runs on every assignment, including the nested false-sets from the sibling
                // modes. When fixed mode is on, it clears both the chart and the table.
                InitializeFixMode(fixMode);
                if (fixMode)
                {
                    InitiateEnabled = true;
                    // Blanking and restoring the value forces a PropertyChanged with a different
                    // value. Validation for the field then re-runs even though the text did not
                    // change.
                    string tmp = FixParameter;
                    FixParameter = string.Empty;
                    FixParameter = tmp;
                }
                OnPropertyChanged("FixMode");
            }
        }
        #endregion

        #region Fix value

        /// <summary>
        /// Gets or sets the fix value visibility.
        /// </summary>
        /// <value>
        /// The fix value visibility.
        /// </value>
        public Visibility FixValueVisibility
        {
            get
            {
                return fixValueVisibility;
            }
            set
            {
                fixValueVisibility = value;
                OnPropertyChanged("FixValueVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the fix parameter.
        /// </summary>
        /// <value>
        /// The fix parameter.
        /// </value>
        public string FixParameter
        {
            get
            {
                return fixParameter;
            }
            set
            {
                fixParameter = value;
                OnPropertyChanged("FixParameter");
            }
        }
        #endregion
        #endregion
        #region Visibility

        /// <summary>
        /// Gets or sets the light sequence mode visibility.
        /// </summary>
        /// <value>
        /// The light visibility mode.
        /// </value>
        public Visibility LightSequenceModeVisibility
        {
            get
            {
                return lightSequenceModeVisibility;
            }
            set
            {
                lightSequenceModeVisibility = value;
                OnPropertyChanged("LightSequenceModeVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the full sequence mode visibility.
        /// </summary>
        /// <value>
        /// The full visibility mode.
        /// </value>
        public Visibility FullSequenceModeVisibility
        {
            get
            {
                return fullSequenceModeVisibility;
            }
            set
            {
                fullSequenceModeVisibility = value;
                OnPropertyChanged("FullSequenceModeVisibility");
            }
        }
        #endregion

        #region Trigger

        #region TTLTrg

        #region TTLT off mode

        /// <summary>
        /// Gets or sets a value indicating whether [TTLT off mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [TTLT off mode]; otherwise, <c>false</c>.
        /// </value>
        public bool TTLTOFFMode
        {
            get
            {
                return tTLTOFFMode;
            }
            set
            {
                // The three TTL trigger output modes are exclusive. The same radio-button rule as
                // the sequence modes applies: one true clears the others, and a lone uncheck is
                // ignored.
                if (value)
                {
                    tTLTOFFMode = value;
                    TTLTTRIGMode = false;
                    TTLTFSTRMode = false;
                }
                else if (!value && tTLTOFFMode)
                {
                    if (TTLTFSTRMode || TTLTTRIGMode)
                    {
                        tTLTOFFMode = value;
                    }
                }
                OnPropertyChanged("TTLTOFFMode");
            }
        }
        #endregion

        #region TTLT fstr mode

        /// <summary>
        /// Gets or sets a value indicating whether [TTLT fstr mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [TTLT fstr mode]; otherwise, <c>false</c>.
        /// </value>
        public bool TTLTFSTRMode
        {
            get
            {
                return tTLTFSTRMode;
            }
            set
            {
                if (value)
                {
                    tTLTFSTRMode = value;
                    TTLTOFFMode = false;
                    TTLTTRIGMode = false;
                }
                else if (!value && tTLTFSTRMode)
                {
                    if (TTLTOFFMode || TTLTTRIGMode)
                    {
                        tTLTFSTRMode = value;
                    }
                }
                OnPropertyChanged("TTLTFSTRMode");
            }
        }
        #endregion

        #region TTLT trig mode

        /// <summary>
        /// Gets or sets a value indicating whether [TTLT trig mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [TTLT trig mode]; otherwise, <c>false</c>.
        /// </value>
        public bool TTLTTRIGMode
        {
            get
            {
                return tTLTTRIGMode;
            }
            set
            {
                if (value)
                {
                    tTLTTRIGMode = value;
                    TTLTOFFMode = false;
                    TTLTFSTRMode = false;
                }
                else if (!value && tTLTTRIGMode)
                {
                    if (TTLTOFFMode || TTLTFSTRMode)
                    {
                        tTLTTRIGMode = value;
                    }
                }
                OnPropertyChanged("TTLTTRIGMode");
            }
        }
        #endregion
        #endregion

        #region Step

        #region Automatic mode

        /// <summary>
        /// Gets or sets a value indicating whether [automatic mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic mode]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoMode
        {
            get
            {
                return autoMode;
            }
            set
            {
                // Auto and Once step modes are exclusive. An uncheck only takes effect when the
                // other mode is already selected.
                if (value)
                {
                    autoMode = value;
                    OnceMode = false;
                }
                else if (!value && autoMode)
                {
                    if (OnceMode)
                    {
                        autoMode = value;
                    }
                }
                OnPropertyChanged("AutoMode");
            }
        }
        #endregion

        #region Once mode

        /// <summary>
        /// Gets or sets a value indicating whether [once mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [once mode]; otherwise, <c>false</c>.
        /// </value>
        public bool OnceMode
        {
            get
            {
                return onceMode;
            }
            set
            {
                if (value)
                {
                    onceMode = value;
                    AutoMode = false;
                }
                else if (!value && onceMode)
                {
                    if (AutoMode)
                    {
                        onceMode = value;
                    }
                }
                OnPropertyChanged("OnceMode");
            }
        }
        #endregion

        #region Step mode enabled

        /// <summary>
        /// Gets or sets a value indicating whether [step mode enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [step mode enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool StepModeEnabled
        {
            get
            {
                return stepModeEnabled;
            }
            set
            {
                stepModeEnabled = value;
                OnPropertyChanged("StepModeEnabled");
            }
        }
        #endregion
        #endregion

        #endregion

        #region Parameter

        #region Parameter mode

        #region Voltage mode

        /// <summary>
        /// Gets or sets a value indicating whether [voltage mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [voltage mode]; otherwise, <c>false</c>.
        /// </value>
        public bool VoltageMode
        {
            get
            {
                return voltageMode;
            }
            set
            {
                // Voltage and Current are exclusive. The chosen one sets the parameter column
                // title, its upper bound and its range tooltip.
                if (value)
                {
                    voltageMode = value;
                    CurrentMode = false;
                }
                else if (!value && voltageMode)
                {
                    if (CurrentMode)
                    {
                        voltageMode = value;
                    }
                }
                if (voltageMode)
                {
                    ParameterTitle = VoltageTxt;
                    double tmp;
                    // If the product maximum cannot be parsed, the column is left effectively
                    // unbounded (double.MaxValue) and no range tooltip is shown.
                    if (double.TryParse(MaxVoltage, out tmp))
                    {
                        MaxValueParameter = tmp;
                        ValueCellToolTip = UserWarnings.VoltageRange + MinVoltage + " ~ " + MaxVoltage;
                    }
                    else
                    {
                        MaxValueParameter = double.MaxValue;
                        ValueCellToolTip = string.Empty;
                    }
                    DataGridTableEnabled = true;
                }
                else
                {
                    // The table stays editable only while a parameter kind is chosen. With neither
                    // voltage nor current selected, there is no range to validate rows against.
                    if (CurrentMode)
                    {
                        DataGridTableEnabled = true;
                    }
                    else
                    {
                        DataGridTableEnabled = false;
                    }
                }
                // In fixed mode the fixed value's valid range depends on the parameter kind, so it
                // is re-validated and the fixed layout is reapplied.
                if (IsFixMode())
                {
                    RefreshFixParameter();
                    InitializeFixMode(true);
                }
                OnPropertyChanged("VoltageMode");
            }
        }
        #endregion

        #region Current mode

        /// <summary>
        /// Gets or sets a value indicating whether [current mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [current mode]; otherwise, <c>false</c>.
        /// </value>
        public bool CurrentMode
        {
            get
            {
                return currentMode;
            }
            set
            {
                if (value)
                {
                    currentMode = value;
                    VoltageMode = false;
                }
                else if (!value && currentMode)
                {
                    if (VoltageMode)
                    {
                        currentMode = value;
                    }
                }
                if (currentMode)
                {
                    ParameterTitle = CurrentTxt;
                    double tmp;
                    if (double.TryParse(MaxCurrent, out tmp))
                    {
                        MaxValueParameter = tmp;
                        ValueCellToolTip = UserWarnings.CurrentRange + MinCurrent + " ~ " + MaxCurrent;
                    }
                    else
                    {
                        MaxValueParameter = double.MaxValue;
                        ValueCellToolTip = string.Empty;
                    }
                    DataGridTableEnabled = true;
                }
                else
                {
                    if (VoltageMode)
                    {
                        DataGridTableEnabled = true;
                    }
                    else
                    {
                        DataGridTableEnabled = false;
                    }
                }
                if (IsFixMode())
                {
                    RefreshFixParameter();
                    InitializeFixMode(true);
                }
                OnPropertyChanged("CurrentMode");
            }
        }

        #endregion

        #endregion

        #region Trigger source

        #region BUS mode

        /// <summary>
        /// Gets or sets a value indicating whether [bus mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [bus mode]; otherwise, <c>false</c>.
        /// </value>
        public bool BUSMode
        {
            get
            {
                return bUSMode;
            }
            set
            {
                if (value)
                {
                    bUSMode = value;
                    EXTMode = false;
                }
                else if (!value && bUSMode)
                {
                    if (EXTMode)
                    {
                        bUSMode = value;
                    }
                }
                OnPropertyChanged("BUSMode");
            }
        }
        #endregion

        #region EXT mode

        /// <summary>
        /// Gets or sets a value indicating whether [ext mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ext mode]; otherwise, <c>false</c>.
        /// </value>
        public bool EXTMode
        {
            get
            {
                return eXTMode;
            }
            set
            {
                if (value)
                {
                    eXTMode = value;
                    BUSMode = false;
                }
                else if (!value && eXTMode)
                {
                    if (BUSMode)
                    {
                        eXTMode = value;
                    }
                }
                OnPropertyChanged("EXTMode");
            }
        }
        #endregion
        #endregion

        #region Continuous

        #region Continuous off

        /// <summary>
        /// Gets or sets a value indicating whether [continuous off mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [continuous off mode]; otherwise, <c>false</c>.
        /// </value>
        public bool ContinuousOffMode
        {
            get
            {
                return continuousOffMode;
            }
            set
            {
                if (value)
                {
                    continuousOffMode = value;
                    ContinuousOnMode = false;
                }
                else if (!value && continuousOffMode)
                {
                    if (ContinuousOnMode)
                    {
                        continuousOffMode = value;
                    }
                }
                OnPropertyChanged("ContinuousOffMode");
            }
        }
        #endregion

        #region Continuous on

        /// <summary>
        /// Gets or sets a value indicating whether [continuous on mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [continuous on mode]; otherwise, <c>false</c>.
        /// </value>
        public bool ContinuousOnMode
        {
            get
            {
                return continuousOnMode;
            }
            set
            {
                if (value)
                {
                    continuousOnMode = value;
                    ContinuousOffMode = false;
                }
                else if (!value && continuousOnMode)
                {
                    if (ContinuousOffMode)
                    {
                        continuousOnMode = value;
                    }
                }
                OnPropertyChanged("ContinuousOnMode");
            }
        }
        #endregion

        #endregion

        #endregion

        #region Remote controlled

        #region Counter
        /// <summary>
        /// Gets or sets the counter.
        /// </summary>
        /// <value>
        /// The counter.
        /// </value>
        public string Counter
        {
            get
            {
                return counter;
            }
            set
            {
                counter = value;
                OnPropertyChanged("Counter");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [counter enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [counter enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool CounterEnabled
        {
            get
            {
                return counterEnabled;
            }
            set
            {
                counterEnabled = value;
                OnPropertyChanged("CounterEnabled");
            }
        }
        #endregion

        #region Trigger delay

        /// <summary>
        /// Gets or sets the trigger delay.
        /// </summary>
        /// <value>
        /// The trigger delay.
        /// </value>
        public string TriggerDelay
        {
            get
            {
                return triggerDelay;
            }
            set
            {
                triggerDelay = value;
                OnPropertyChanged("TriggerDelay");
            }
        }
        #endregion

        #region Continuos

        /// <summary>
        /// Gets or sets the continuos.
        /// </summary>
        /// <value>
        /// The continuos.
        /// </value>
        public string Continuos
        {
            get
            {
                return continuos;
            }
            set
            {
                continuos = value;
                OnPropertyChanged("Continuos");
            }
        }

        #endregion

        #endregion

        #region Memory

        #region Read

        /// <summary>
        /// Gets or sets a value indicating whether [read enable].
        /// </summary>
        /// <value>
        /// <c>true</c> if [read enable]; otherwise, <c>false</c>.
        /// </value>
        public bool ReadEnable
        {
            get
            {
                return readEnable;
            }
            set
            {
                readEnable = value;
                OnPropertyChanged("ReadEnable");
            }
        }
        #endregion

        #region Store

        /// <summary>
        /// Gets or sets a value indicating whether [store enable].
        /// </summary>
        /// <value>
        /// <c>true</c> if [store enable]; otherwise, <c>false</c>.
        /// </value>
        public bool StoreEnable
        {
            get
            {
                return storeEnable;
            }
            set
            {
                storeEnable = value;
                // Store and initiate share the same busy state. While a write chain runs,
                // StoreEnable is false, which also blocks initiation.
                InitiateEnabled = value;
                OnPropertyChanged("StoreEnable");
            }
        }
        /// <summary>
        /// Gets or sets the store visibility.
        /// </summary>
        /// <value>
        /// The store visibility.
        /// </value>
        public Visibility StoreVisibility
        {
            get
            {
                return storeVisibility;
            }
            set
            {
                storeVisibility = value;
                OnPropertyChanged("StoreVisibility");
            }
        }

        #endregion

        #endregion

        #region Running status command

        /// <summary>
        /// Gets or sets a value indicating whether [sequencer running on].
        /// </summary>
        /// <value>
        /// <c>true</c> if [sequencer running on]; otherwise, <c>false</c>.
        /// </value>
        public bool SequencerRunningOn
        {
            get
            {
                return sequencerRunningOn;
            }
            set
            {
                // The running flags are exclusive only on true. Both can be false, meaning the
                // state is unknown.
                sequencerRunningOn = value;
                if (value)
                {
                    SequencerRunningOff = false;
                }
                OnPropertyChanged("SequencerRunningOn");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [sequencer running off].
        /// </summary>
        /// <value>
        /// <c>true</c> if [sequencer running off]; otherwise, <c>false</c>.
        /// </value>
        public bool SequencerRunningOff
        {
            get
            {
                return sequencerRunningOff;
            }
            set
            {
                sequencerRunningOff = value;
                if (value)
                {
                    SequencerRunningOn = false;
                }
                OnPropertyChanged("SequencerRunningOff");
            }
        }

        #endregion


        #region Validations

        /// <summary>
        /// Validations the specified column name.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        private string Validation(string columnName)
        {
            // This is the IDataErrorInfo-style validator registered in InitializeViewModel. It
            // returns null when the value is acceptable or empty.
            if (columnName == "Counter")
            {
                int tmp;
                if (int.TryParse(Counter, out tmp))
                {
                    // The counter accepts 0 to 9999, or the words "inf" and "infinity" in any
                    // case. An empty value is allowed and means it is not sent.
                    if (tmp > MaxIteration)
                    {
                        return UserWarnings.CounterExceedUpperRange;
                    }
                    if (tmp < 0)
                    {
                        return UserWarnings.CounterGeneralOutOfRange;
                    }
                }
                else
                {
                    // Counter is assumed non-null here. It is initialised to an empty string in
                    // InitialWaveformSetting, so this holds once the view model is initialised.
                    if (Counter.ToLower() == InfinityParameter || Counter.ToLower() == InfParameter)
                    {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(Counter))
                    {
                        return UserWarnings.CounterGeneralOutOfRange;
                    }
                }

            }
            else if (columnName == "TriggerDelay")
            {
                double tmp;
                if (double.TryParse(TriggerDelay, out tmp))
                {
                    // While the trigger delay limits are still NaN (before the device reports
                    // them), every comparison is false, so any number passes this check.
                    if (tmp > MaxTriggerDelay || tmp < MinTriggerDelay)
                    {
                        return string.Format(UserWarnings.TriggerDelayExceedRange, MinTriggerDelay, MaxTriggerDelay);
                    }
                    if (tmp < 0)
                    {
                        return UserWarnings.PositiveNumbersOnlyMessage;
                    }
                }
                else
                {
                    // Besides a number, the instrument's MIN/MAX keywords are accepted as-is,
                    // using the prefixes defined in the base class.
                    if (TriggerDelay.ToLower() == MaxParameterPrefix ||
                        TriggerDelay.ToLower() == MinParameterPrefix)
                    {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(TriggerDelay))
                    {
                        return UserWarnings.TriggerDelayGeneralOutOfRange;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the updatecustomseries.
        /// </summary>
        /// <value>
        /// The updatecustomseries.
        /// </value>
        protected Mutex UpdateCustomSeries
        {
            get
            {
                // The mutex is created lazily so the chart update in UpdateTimesPoints has one
                // shared lock across calls.
                if (updateCustomSeries == null)
                {
                    updateCustomSeries = new Mutex();
                }
                return updateCustomSeries;
            }
        }
        #endregion

        #region Commands

        #region Clear table command

        /// <summary>
        /// Gets the clear table command.
        /// </summary>
        /// <value>
        /// The clear table command.
        /// </value>
        public ICommand ClearTableCommand
        {
            get
            {
                if (clearTableCommand == null)
                {
                    clearTableCommand = new RelayCommand(ClearTableExecute);
                }

                return clearTableCommand;
            }
        }
        /// <summary>
        /// Clears the table execute.
        /// </summary>
        /// <param name="a">a.</param>
        protected void ClearTableExecute(object a)
        {
            // Runs on the UI dispatcher because the table rows are bound to the grid. Clearing
            // replaces every row object, so the change handlers must be attached again to the new
            // rows.
            SynchronizeDispatcher.InvokeDispatcher(() => 
            {
                ClearChart();
                CleanPoints();
                RegisterTableListEvents();
                InitiateEnabled = false;
            });
        }
        #endregion

        #region Show sequencer command

        /// <summary>
        /// Gets the show sequencer command.
        /// </summary>
        /// <value>
        /// The show sequencer command.
        /// </value>
        public ICommand ShowSequencerCommand
        {
            get
            {
                if (showSequencerCommand == null)
                {
                    showSequencerCommand = new RelayCommand(ShowSequencerExecute);
                }

                return showSequencerCommand;
            }
        }
        /// <summary>
        /// Shows the sequencer execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void ShowSequencerExecute(object a)
        {
            ShowSequencerChart();
        }

        #endregion

        #region Show real time command

        /// <summary>
        /// Gets the show real time command.
        /// </summary>
        /// <value>
        /// The show real time command.
        /// </value>
        public ICommand ShowRealTimeCommand
        {
            get
            {
                if (showRealTimeCommand == null)
                {
                    showRealTimeCommand = new RelayCommand(ShowRealTimeExecute);
                }

                return showRealTimeCommand;
            }
        }
        /// <summary>
        /// Shows the real time execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void ShowRealTimeExecute(object a)
        {
            ShowRealTimeChart();
        }

        #endregion

        #region Load wave from file command

        /// <summary>
        /// Gets the load wave from file command.
        /// </summary>
        /// <value>
        /// The load wave from file command.
        /// </value>
        public ICommand LoadWaveFromFileCommand
        {
            get
            {
                if (loadWaveFromFileCommand == null)
                {
                    loadWaveFromFileCommand = new RelayCommand(LoadWaveFromFileExecute);
                }

                return loadWaveFromFileCommand;
            }
        }

        /// <summary>
        /// Loads the wave from file execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void LoadWaveFromFileExecute(object a)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog()
                {
                    Filter = FileFilters,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Load an Wave File"
                };
                if (ofd.ShowDialog() == true)
                {
                    string path = ofd.FileName;
                    string FileExtension = Path.GetExtension(path);
                    if (FileExtension != null)
                    {
                        IEnumerable<string> result = null;
                        // The extension match is case-sensitive. A file named ".CSV" reaches none
                        // of the readers, gets result == null, and reports "can't read".
                        if (FileExtension == CSVExtension)
                        {
                            result = GetCSVFileRows(path);
                        }
                        else if (FileExtension == EXCELNewExtension || FileExtension == EXCELOldExtension)
                        {
                            // Excel rows come from BaseSequencerViewModel.Excel.cs. Every row reader
                            // must return "key value" lines so ExecuteFileRows can parse them the
                            // same way.
                            result = GetEXCELFileRows(path);
                        }
                        else if (FileExtension == TXTExtension)
                        {
                            result = GetTXTFileRows(path);
                        }
                        if (result == null)
                        {
                            NotifyErrorMessage(UserDialogMessages.CantReadFile);
                        }
                        else if (result.Count() == 0)
                        {
                            NotifyErrorMessage(UserDialogMessages.FileIsEmpty);
                        }
                        else
                        {
                            ExecuteFileRows(result);
                        }
                    }
                }
            }
            catch
            {
                NotifyErrorMessage(UserDialogMessages.LoadFileField);
            }
        }
        #endregion

        #region Save wave to file command

        /// <summary>
        /// Gets the save wave to file command.
        /// </summary>
        /// <value>
        /// The save wave to file command.
        /// </value>
        public ICommand SaveWaveToFileCommand
        {
            get
            {
                if (saveWaveToFileCommand == null)
                {
                    saveWaveToFileCommand = new RelayCommand(SaveWaveToFileExecute);
                }

                return saveWaveToFileCommand;
            }
        }

        /// <summary>
        /// Saves the wave to file execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void SaveWaveToFileExecute(object a)
        {
            try
            {
                // Saving is refused unless the table is contiguous and every filled row is
                // complete. ValidatePointsTable itself shows the error.
                if (!ValidatePointsTable())
                {
                    return;
                }
                SaveFileDialog sfd = new SaveFileDialog()
                {
                    Filter = FileFilters,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Save an Wave File"
                };
                sfd.ShowDialog();
                // A cancelled dialog leaves FileName empty, so nothing is written.
                if (sfd.FileName != string.Empty)
                {
                    string path = sfd.FileName;
                    string FileExtension = Path.GetExtension(path);
                    if (FileExtension != null)
                    {
                        // The creator methods return false on an I/O failure, and that result is
                        // ignored. Only exceptions raised outside them reach the catch below.
                        IEnumerable<KeyValuePair<string, string>> data = GetAllProperties();
                        if (FileExtension == TXTExtension)
                        {
                            CreateTXTFile(sfd.FileName, data);
                        }
                        else if (FileExtension == CSVExtension)
                        {
                            CreateCSVFile(sfd.FileName, data);
                        }
                        else if (FileExtension == EXCELNewExtension || FileExtension == EXCELOldExtension)
                        {
                            CreateEXCELFile(sfd.FileName, data);
                        }
                    }
                }
            }
            catch
            {
            NotifyErrorMessage(UserDialogMessages.SaveFileField);
            }
        }
        #endregion

        #region Read waveform setting command

        /// <summary>
        /// Gets the read waveform setting command.
        /// </summary>
        /// <value>
        /// The read waveform setting command.
        /// </value>
        public ICommand ReadWaveformSettingCommand
        {
            get
            {
                if (readWaveformSettingCommand == null)
                {
                    readWaveformSettingCommand = new RelayCommand(ReadWaveformSettingExecute);
                }

                return readWaveformSettingCommand;
            }
        }

        /// <summary>
        /// Reads the waveform setting execute.
        /// </summary>
        /// <param name="a">a.</param>
        public void ReadWaveformSettingExecute(object a)
        {
            // Reading the current settings is not tied to a memory cell. The cell is cleared so
            // later load error messages do not name a stale cell.
            CellToStore = string.Empty;
            if (LoadSequenceEnable)
            {
                // Disables the button, then re-enables it one second later on a background thread.
                // This debounces repeated reads while the device queries are answered.
                LoadSequenceEnable = false;
                ClearTableExecute(null);
                UpdateSequencerMemorySetting();
                new Thread(new ThreadStart(async () =>
                {
                    await Task.Delay(1000);
                    // This assignment happens off the UI thread. The binding depends on
                    // PropertyChanged marshalling for the view to update.
                    LoadSequenceEnable = true; 
                })).Start();
            }
        }

        #endregion

        #region Write waveform setting command

        /// <summary>
        /// Gets the write waveform setting command.
        /// </summary>
        /// <value>
        /// The write waveform setting command.
        /// </value>
        public ICommand WriteWaveformSettingCommand
        {
            get
            {
                if (writeWaveformSettingCommand == null)
                {
                    writeWaveformSettingCommand = new RelayCommand(WriteWaveformSettingExecute);
                }

                return writeWaveformSettingCommand;
            }
        }

        /// <summary>
        /// Writes the waveform setting execute.
        /// </summary>
        /// <param name="_">The .</param>
        private async void WriteWaveformSettingExecute(object _)
        {
            if (ValidatePointsTable())
            {
                // Writing starts only after the instrument's error queue is confirmed empty. Each
                // step of the chain judges acceptance from the response, so an old queued error
                // would otherwise be blamed on the new command.
                bool IsSystemErrorQueueEmpty = await ClearSystemError();
                if (IsSystemErrorQueueEmpty)
                {
                    // An empty CellToStore means the chain writes the sequence without storing it
                    // to a memory cell.
                    CellToStore = string.Empty;
                    StoreEnable = false;
                    StartWriteSequenceToDevice();
                }
            }
        }

        #endregion

        #region Trigger command

        /// <summary>
        /// Gets the trigger command.
        /// </summary>
        /// <value>
        /// The trigger command.
        /// </value>
        public ICommand TriggerCommand
        {
            get
            {
                if (triggerCommand == null)
                {
                    triggerCommand = new RelayCommand(TriggerExecute);
                }

                return triggerCommand;
            }
        }

        /// <summary>
        /// Triggers the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void TriggerExecute(object a)
        {
            Programming.SetTRG(GetInteractiveMsgOptin());
        }

        #endregion

        #region Abort command

        /// <summary>
        /// Gets the abort command.
        /// </summary>
        /// <value>
        /// The abort command.
        /// </value>
        public ICommand AbortCommand
        {
            get
            {
                if (abortCommand == null)
                {
                    abortCommand = new RelayCommand(AbortExecute);
                }

                return abortCommand;
            }
        }
        /// <summary>
        /// Aborts the execute.
        /// </summary>
        /// <param name="_">Message.</param>
        protected abstract void AbortExecute(object _);

        #endregion

        #region Load

        #region Load1 command

        /// <summary>
        /// Gets the load1 command.
        /// </summary>
        /// <value>
        /// The load1 command.
        /// </value>
        public ICommand Load1Command
        {
            get
            {
                if (load1Command == null)
                {
                    load1Command = new RelayCommand(Load1Execute);
                }

                return load1Command;
            }
        }

        /// <summary>
        /// Load1s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Load1Execute(object a)
        {
            // Loading a cell first resets every field, so values missing from the cell do not keep
            // the previous sequence's settings.
            InitialWaveformSetting();
            // Stays disabled until IsLOADAccepted handles the device reply.
            ReadEnable = false;
            LoadFromDevice(Cell1);
        }

        #endregion

        #region Load2 command

        /// <summary>
        /// Gets the load2 command.
        /// </summary>
        /// <value>
        /// The load2 command.
        /// </value>
        public ICommand Load2Command
        {
            get
            {
                if (load2Command == null)
                {
                    load2Command = new RelayCommand(Load2Execute);
                }

                return load2Command;
            }
        }
        /// <summary>
        /// Load2s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Load2Execute(object a)
        {
            InitialWaveformSetting();
            ReadEnable = false;
            LoadFromDevice(Cell2);
        }

        #endregion

        #region Load3 command

        /// <summary>
        /// Gets the load3 command.
        /// </summary>
        /// <value>
        /// The load3 command.
        /// </value>
        public ICommand Load3Command
        {
            get
            {
                if (load3Command == null)
                {
                    load3Command = new RelayCommand(Load3Execute);
                }

                return load3Command;
            }
        }
        /// <summary>
        /// Load3s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Load3Execute(object a)
        {
            InitialWaveformSetting();
            ReadEnable = false;
            LoadFromDevice(Cell3);
        }

        #endregion

        #region Load4 command

        /// <summary>
        /// Gets the load4 command.
        /// </summary>
        /// <value>
        /// The load4 command.
        /// </value>
        public ICommand Load4Command
        {
            get
            {
                if (load4Command == null)
                {
                    load4Command = new RelayCommand(Load4Execute);
                }

                return load4Command;
            }
        }
        /// <summary>
        /// Load4s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Load4Execute(object a)
        {
            InitialWaveformSetting();
            ReadEnable = false;
            LoadFromDevice(Cell4);
        }

        #endregion

        #region Load from devcie

        /// <summary>
        /// Loads from device.
        /// </summary>
        /// <param name="CellNumber">The cell number.</param>
        protected abstract void LoadFromDevice(string CellNumber);
        #endregion
        #endregion

        #region Store

        #region Store1 command

        /// <summary>
        /// Gets the store1 command.
        /// </summary>
        /// <value>
        /// The store1 command.
        /// </value>
        public ICommand Store1Command
        {
            get
            {
                if (store1Command == null)
                {
                    store1Command = new RelayCommand(Store1Execute);
                }

                return store1Command;
            }
        }

        /// <summary>
        /// Store1s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Store1Execute(object a)
        {
            StoreToDevice(Cell1);
        }

        #endregion

        #region Store2 command

        /// <summary>
        /// Gets the store2 command.
        /// </summary>
        /// <value>
        /// The store2 command.
        /// </value>
        public ICommand Store2Command
        {
            get
            {
                if (store2Command == null)
                {
                    store2Command = new RelayCommand(Store2Execute);
                }

                return store2Command;
            }
        }
        /// <summary>
        /// Store2s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Store2Execute(object a)
        {
            StoreToDevice(Cell2);
        }

        #endregion
       
        #region Store3 command

        /// <summary>
        /// Gets the store3 command.
        /// </summary>
        /// <value>
        /// The store3 command.
        /// </value>
        public ICommand Store3Command
        {
            get
            {
                if (store3Command == null)
                {
                    store3Command = new RelayCommand(Store3Execute);
                }

                return store3Command;
            }
        }
        /// <summary>
        /// Store3s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Store3Execute(object a)
        {
            StoreToDevice(Cell3);
        }

        #endregion

        #region Store4 command

        /// <summary>
        /// Gets the store4 command.
        /// </summary>
        /// <value>
        /// The store4 command.
        /// </value>
        public ICommand Store4Command
        {
            get
            {
                if (store4Command == null)
                {
                    store4Command = new RelayCommand(Store4Execute);
                }

                return store4Command;
            }
        }
        /// <summary>
        /// Store4s the execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void Store4Execute(object a)
        {
            StoreToDevice(Cell4);
        }

        #endregion

        #region Store to Device

        /// <summary>
        /// Stores to device.
        /// </summary>
        /// <param name="CellNumber">The cell number.</param>
        private void StoreToDevice(string CellNumber)
        {
            // The target cell is remembered, because the store command at the end of the
            // asynchronous chain reads CellToStore.
            CellToStore = CellNumber;
            StartWriteSequenceToDevice();
        }
        #endregion

        #endregion

        /// <summary>
        /// Gets the selection changed command.
        /// </summary>
        /// <value>
        /// The selection changed command.
        /// </value>
        public ICommand SelectionChangedCommand
        {
            get
            {
                if (selectionChangedCommand == null)
                {
                    selectionChangedCommand = new RelayCommand(SelectionChangedExecute);
                }

                return selectionChangedCommand;
            }
        }

        /// <summary>
        /// Selections the changed execute.
        /// </summary>
        /// <param name="a">a.</param>
        private void SelectionChangedExecute(object a)
        {
            // Each value is blanked and restored so its validation re-runs and its error state
            // updates when the selection changes.
            string tmp = TriggerDelay;
            TriggerDelay = string.Empty;
            TriggerDelay = tmp;
            tmp = Counter;
            Counter = string.Empty;
            Counter = tmp;
            tmp = GetFixParameterPropertry();
            SetFixParameterProperty(string.Empty);
            SetFixParameterProperty(tmp);
        }

        /// <summary>
        /// Initializes the fix mode.
        /// </summary>
        /// <param name="IsFix">if set to <c>true</c> [is fix].</param>
        private void InitializeFixMode(bool IsFix)
        {
            // Fixed mode drives a single value, not a table. The grid, step mode, counter and
            // store are turned off, and the table is cleared.
            if (IsFix)
            {
                FixValueVisibility = Visibility.Visible;
                DataGridTableEnabled = false;
                StepModeEnabled = false; OnceMode = false; AutoMode = false;
                CounterEnabled = false;
                Counter = string.Empty;
                StoreVisibility = Visibility.Collapsed;
                ClearChart();
                // ClearTableExecute sets InitiateEnabled to false, so it is set back to true after
                // the clear.
                ClearTableExecute(null);
                InitiateEnabled = true;
            }
            else
            {
                FixValueVisibility = Visibility.Collapsed;
                StoreVisibility = Visibility.Visible;
                DataGridTableEnabled = true; StepModeEnabled = true; CounterEnabled = true;
            }
        }

        /// <summary>
        /// Refreshes the fix parameter.
        /// </summary>
        private void RefreshFixParameter()
        {
            string tmp = GetFixParameterPropertry();
            // Only a non-blank value is re-sent. Re-setting an empty value would mark the field as
            // changed and flag it invalid for no reason.
            if (!string.IsNullOrEmpty(tmp) && !string.IsNullOrWhiteSpace(tmp))
            {
                SetFixParameterProperty(string.Empty);
                SetFixParameterProperty(tmp);
            }
        }

        /// <summary>
        /// Starts the write sequence to device.
        /// </summary>
        private void StartWriteSequenceToDevice()
        {
            // The order matters. Any running sequence is aborted before new values are written,
            // then the subclass chain begins. Each step's reply handler calls the next step.
            StoreEnable = false;
            Programming.SetABORT(GetInteractiveMsgOptin());
            StartFirstSequenceCommand();
        }

        protected abstract void UpdateSequencerMemorySetting();

        protected abstract void StartFirstSequenceCommand();

        /// <summary>
        /// Sends the parameter values.
        /// </summary>
        protected void SendParameterValues()
        {
            // Only rows whose text parses as a number are sent. Blank rows are skipped, so the
            // list is compacted rather than sent with gaps.
            int count = WaveformListTable.Count;
            List<string> parameterValues = new List<string>();
            for (int i = 0; i < count; i++)
            {
                double _tmp;
                if (double.TryParse(WaveformListTable[i].Parameter, out _tmp))
                {
                    parameterValues.Add(WaveformListTable[i].Parameter);
                }
            }
            WriteParameterValues(parameterValues);
        }

        /// <summary>
        /// Writes the parameter values.
        /// </summary>
        /// <param name="ParameterValues">The parameter values.</param>
        protected abstract void WriteParameterValues(IEnumerable<string> ParameterValues);

        /// <summary>
        /// Sends the time values.
        /// </summary>
        protected void SendTimeValues()
        {
            // This must select the same rows as SendParameterValues so parameters and times stay
            // paired. It filters on Time, not Parameter, so a row valid in only one column would
            // misalign the pairs. ValidatePointsTable is what keeps rows complete.
            int count = WaveformListTable.Count;
            List<string> timeValues = new List<string>();
            for (int i = 0; i < count; i++)
            {
                double _tmp;
                if (double.TryParse(WaveformListTable[i].Time, out _tmp))
                {
                    timeValues.Add(WaveformListTable[i].Time);
                }
            }
            WriteTimeValues(timeValues);
        }

        /// <summary>
        /// Writes the time values.
        /// </summary>
        /// <param name="TimeValues">The time values.</param>
        protected abstract void WriteTimeValues(IEnumerable<string> TimeValues);

        #endregion
        #region Designe

        #region Write

        /// <summary>
        /// Sets the sequence mode.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        protected abstract bool SetSequenceMode(string Value);

        /// <summary>
        /// Writes the sequence mode command after the mode was accepted.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected abstract void IsValuesAccepted(IReceivedMessage Answer);

        /// <summary>
        /// Determines whether [is time accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected abstract void IsTimeAccepted(IReceivedMessage Answer);

        /// <summary>
        /// Determines whether [is set trigger delay accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetTriggerDelayAccepted(IReceivedMessage Answer)
        {
            // Write chain order: TTL trigger, then trigger source, continuous, trigger delay,
            // step, counter, store. A rejected command resets the related UI fields and shows an
            // error, but the chain continues so later settings still get sent.
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.TriggerDElayCommandNotAccepted);
                    }
                    WriteStepCommand();
                }
            }
        }
        /// <summary>
        /// Updates the trigger delay.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateTriggerDelay(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    double tmp2;
                    if (double.TryParse(tmp, out tmp2))
                    {
                        TriggerDelay = tmp;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the trigger delay command.
        /// </summary>
        private void WriteTriggerDelayCommand()
        {
            // An empty delay is skipped and the chain moves on. Otherwise the step command would
            // never be reached.
            if (!string.IsNullOrEmpty(TriggerDelay))
            {
                Programming.SetTRIGgerDELay(TriggerDelay, GetInteractiveMsgOptin(IsSetTriggerDelayAccepted));
            }
            else
            {
                WriteStepCommand();
            }
        }


        /// <summary>
        /// Writes the step command.
        /// </summary>
        protected abstract void WriteStepCommand();

        /// <summary>
        /// Determines whether [is set step accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void IsSetStepAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        AutoMode = false;
                        OnceMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.StepModeCommandNotAccepted);
                    }
                    WriteCounterCommand();
                }
            }
        }
        /// <summary>
        /// Updates the step.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateStep(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    // Unrecognised replies clear both step flags, so the UI never shows a mode the
                    // device did not confirm.
                    if (tmp.ToLower() == AutoParameter)
                    {
                        AutoMode = true;
                    }
                    else if (tmp.ToLower() == OnceParameter)
                    {
                        OnceMode = true;
                    }
                    else
                    {
                        AutoMode = false; OnceMode = false;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is set counter accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void IsSetCounterAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        Counter = string.Empty;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.CounterCommandNotAccepted);
                    }
                    WriteStoreCommand();
                }
            }
        }

        /// <summary>
        /// Writes the counter command.
        /// </summary>
        protected abstract void WriteCounterCommand();

        /// <summary>
        /// Writes the store command.
        /// </summary>
        protected abstract void WriteStoreCommand();

        /// <summary>
        /// Updates the counter.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateCounter(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    int tmp2;
                    // Only an integer or the inf/infinity keyword is copied into Counter. Any
                    // other reply keeps the previous value.
                    if (int.TryParse(tmp, out tmp2))
                    {
                        Counter = tmp;
                    }
                    else if (IsInfParameter(tmp))
                    {
                        Counter = tmp;
                    }
                }
            }
        }
        /// <summary>
        /// Determines whether [is set continous accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetContinousAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        ContinuousOffMode = false; ContinuousOnMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.ContinuosCommandNotAccepted);
                    }
                    WriteTriggerDelayCommand();
                }
            }
        }

        /// <summary>
        /// Updates the continous.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateContinous(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    // The device may reply with a keyword or its numeric form ("1"/"0"). Both
                    // forms are accepted.
                    if (tmp.ToLower() == ContinuousOnTxtParameter || tmp == ContinuousOnNumParameter)
                    {
                        ContinuousOnMode = true;
                    }
                    else if (tmp.ToLower() == ContinuousOffTxtParameter || tmp == ContinuousOffNumParameter)
                    {
                        ContinuousOffMode = true;
                    }
                    else
                    {
                        ContinuousOnMode = false; ContinuousOffMode = false;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the continuous command.
        /// </summary>
        private void WriteContinuousCommand()
        {
            MessageOptions messageOptions = GetInteractiveMsgOptin(IsSetContinousAccepted);
            // Only the keyword form is sent. If neither state is selected, the command is skipped
            // and the chain goes straight to the trigger delay.
            if (ContinuousOnMode)
            {
                Programming.SetINITIateCONTinuous(ContinuousOnTxtParameter, messageOptions);
            }
            else if (ContinuousOffMode)
            {
                Programming.SetINITIateCONTinuous(ContinuousOffTxtParameter, messageOptions);
            }
            else
            {
                WriteTriggerDelayCommand();
            }
        }

        /// <summary>
        /// Determines whether [is set trigger source accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetTriggerSourceAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        BUSMode = false; EXTMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.TriggerSourceCommandNotAccepted);
                    }
                    WriteContinuousCommand();
                }
            }
        }
        /// <summary>
        /// Updates the trigger source.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateTriggerSource(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    if (tmp.ToLower() == BUSParameter)
                    {
                        BUSMode = true;
                    }
                    else if (tmp.ToLower() == EXTParameter)
                    {
                        EXTMode = true;
                    }
                    else
                    {
                        BUSMode = false; EXTMode = false;
                    }
                }
            }
        }


        /// <summary>
        /// Writes the trigger source command.
        /// </summary>
        private void WriteTriggerSourceCommand()
        {
            MessageOptions messageOptions = GetInteractiveMsgOptin(IsSetTriggerSourceAccepted);
            // With no trigger source selected, the chain skips to the continuous command.
            if (BUSMode)
            {
                Programming.SetTRIGgerSOURce(BUSParameter, messageOptions);
            }
            else if (EXTMode)
            {
                Programming.SetTRIGgerSOURce(EXTParameter, messageOptions);
            }
            else
            {
                WriteContinuousCommand();
            }
        }
        /// <summary>
        /// Determines whether [is set TTLT accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void IsSetTTLTAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        TTLTFSTRMode = false; TTLTOFFMode = false; TTLTTRIGMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.StepModeCommandNotAccepted);
                    }
                    WriteTriggerSourceCommand();
                }
            }
        }
        /// <summary>
        /// Updates the TT lt.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateTTLT(IReceivedMessage Answer)
        {
            ReceivedQueryMessage response = Answer as ReceivedQueryMessage;
            if (response != null)
            {
                string tmp = response.GetAnswer();
                if (!string.IsNullOrEmpty(tmp))
                {
                    // The replies are compared in lower case. The numeric forms 2, 1 and 0 map to
                    // trig, fstr and off respectively.
                    string _tmp = tmp.ToLower();
                    if (_tmp == TTLTTRIGParameterTxt || _tmp == TTLTTRIGParameterInt)
                    {
                        TTLTTRIGMode = true;
                    }
                    else if (_tmp == TTLTFSTRParameterTxt || _tmp == TTLTFSTRParameterInt)
                    {
                        TTLTFSTRMode = true;
                    }
                    else if (_tmp == TTLTOFFParameterTxt || _tmp == TTLTOFFParameterInt)
                    {
                        TTLTOFFMode = true;
                    }
                    else
                    {
                        TTLTOFFMode = false; TTLTFSTRMode = false; TTLTTRIGMode = false;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the TTLT command.
        /// </summary>
        protected void WriteTTLTCommand()
        {
            MessageOptions messageOptions = GetInteractiveMsgOptin(IsSetTTLTAccepted);

            // Entry point of the settings chain. With no TTL mode selected, it starts at the
            // trigger source instead.
            if (TTLTTRIGMode)
            {
                Programming.SetOUTPutTTLTrgMODE(TTLTTRIGParameterTxt, messageOptions);
            }
            else if (TTLTFSTRMode)
            {
                Programming.SetOUTPutTTLTrgMODE(TTLTFSTRParameterTxt, messageOptions);
            }
            else if (TTLTOFFMode)
            {
                Programming.SetOUTPutTTLTrgMODE(TTLTOFFParameterTxt, messageOptions);
            }
            else
            {
                WriteTriggerSourceCommand();
            }
        }

        /// <summary>
        /// Determines whether [is current mode accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void IsCurrentModeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        CurrentMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.CurrentModeCommandNotAccepted);
                    }
                    // Parameter values are sent even after a rejected mode. Whatever the device
                    // then reports back as accepted decides the final state.
                    SendParameterValues();
                }
            }
        }
        /// <summary>
        /// Determines whether [is voltage mode accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void IsVoltageModeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage response = Answer as ReceivedSetMessage;
                if (response != null)
                {
                    if (!response.IsCommandAccepted())
                    {
                        VoltageMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.VolatgeModeCommandNotAccepted);
                    }
                    SendParameterValues();
                }
            }
        }
        /// <summary>
        /// Updates the voltage mode.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected abstract void UpdateVoltageMode(IReceivedMessage Answer);



        /// <summary>
        /// Updates the current mode.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected abstract void UpdateCurrentMode(IReceivedMessage Answer);

        /// <summary>
        /// Determines whether [is load accepted] [the specified received message].
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        protected void IsLOADAccepted(IReceivedMessage receivedMessage)
        {
            ReceivedSetMessage response = receivedMessage as ReceivedSetMessage;
            if (response != null)
            {
                if (!response.IsCommandAccepted())
                {
                    ReadEnable = true;
                    // The empty-data code means the requested cell holds no sequence. The message
                    // is shown only when CellToStore contains a cell number.
                    if (response.GetReceivedValidationMessage()?.Contains(DataEmptyErrorCode) ?? false)
                    {
                        int tmp;
                        if (int.TryParse(CellToStore, out tmp))
                        {
                            NotifyErrorMessage(string.Format(UserDialogMessages.FaildToReadCellMessage, CellToStore));
                        }
                    }
                }
                else
                {
                    // On success, all settings are queried back, so the screen shows what the
                    // device actually loaded.
                    UpdateSequencerMemorySetting();
                }
            }
            // Sets ReadEnable again on every path, including replies that are not set-messages, so
            // the load buttons cannot stay disabled.
            ReadEnable = true;
        }

        /// <summary>
        /// Determines whether [is set store accpted] [the specified received message].
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        protected void IsSetStoreAccpted(IReceivedMessage receivedMessage)
        {
            ReceivedSetMessage response = receivedMessage as ReceivedSetMessage;
            if (response != null)
            {
                if (!response.IsCommandAccepted())
                {
                    // The validation text is added only for replies carrying the code checked by
                    // IsOutOffRangeError, which is DataEmptyErrorCode, not OutOffRangeError.
                    if (IsOutOffRangeError(response.GetReceivedValidationMessage()))
                    {
                        NotifyErrorMessage(UserDialogMessages.StoreCommandNotAccepted + Environment.NewLine + response.GetReceivedValidationMessage());
                    }
                    else
                    {
                        NotifyErrorMessage(UserDialogMessages.StoreCommandNotAccepted);
                    }
                }
                // After a store reply, whether accepted or not, the sequence is armed with
                // INITiate and the cell target is cleared.
                Programming.SetINITIate(GetInteractiveMsgOptin(IsInitAccepted));
                CellToStore = string.Empty;
            }
            // Re-enables store and initiation on every path, so a lost or unexpected reply does
            // not leave them disabled.
            StoreEnable = true;
        }

        /// <summary>
        /// Determines whether the specified message is out of range.
        /// </summary>
        /// <param name="Message">The message.</param>
        /// <returns>True, if the  message is an Out of range error. False, otherwise</returns>
        protected bool IsOutOffRangeError(string Message)
        {
            if (Message != null)
            {
                if (Message.Contains(DataEmptyErrorCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is initialize accepted] [the specified answer].
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected abstract void IsInitAccepted(IReceivedMessage Answer);

        /// <summary>
        /// Determines whether [is infinity parameter] [the specified parameter].
        /// </summary>
        /// <param name="Parameter">The counter.</param>
        /// <returns></returns>
        protected bool IsInfParameter(string Parameter)
        {
            if (Parameter != null)
            {
                if (Parameter.ToLower().Equals(InfParameter) || Parameter.ToLower().Equals(InfinityParameter))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Points

        #region General

        #region Set points

        /// <summary>
        /// Gets or sets the parameter set points.
        /// </summary>
        /// <value>
        /// The parameter set points.
        /// </value>
        public IEnumerable<double> ParameterSetPoints { get; private set; }

        /// <summary>
        /// Gets or sets the time set points.
        /// </summary>
        /// <value>
        /// The time set points.
        /// </value>
        public IEnumerable<double> TimeSetPoints { get; private set; }

        /// <summary>
        /// Creates the set points.
        /// </summary>
        /// <param name="XPoints">The x points.</param>
        /// <param name="YPoints">The y points.</param>
        /// <returns></returns>
        protected virtual IEnumerable<Point> CreateSetPoints(IEnumerable<double> XPoints, IEnumerable<double> YPoints)
        {
            var points = new List<Point>();
            if (XPoints != null && YPoints != null)
            {
                // Points are built only when both lists have the same length. Otherwise an empty
                // list is returned. The device sends times as X and values as Y, and rows are
                // numbered from 1.
                if (XPoints.Count() == YPoints.Count())
                {
                    for (int i = 0; i < XPoints.Count(); i++)
                    {
                        string parameter = YPoints.ElementAt(i).ToString();
                        string time = XPoints.ElementAt(i).ToString();
                        string no = (i + 1).ToString();
                        points.Add(new Point(parameter, time, no));
                    }
                }
            }
            return points;
        }

        #endregion

        #region Update from device

        /// <summary>
        /// Updates the value points.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        protected void UpdateValuePoints(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage response)
            {
                string result = response.GetAnswer();
                if (!string.IsNullOrEmpty(result))
                {
                    // The value list must arrive before the time list. UpdateTimesPoints pairs the
                    // new times with whatever ParameterSetPoints currently holds.
                    ParameterSetPoints = ConvertStringToPoints(result);
                }
            }
            SynchronizeDispatcher.InvokeDispatcher(() => RefreshPoints());
        }

        /// <summary>
        /// Updates the time points.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        protected void UpdateTimesPoints(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage response)
            {
                string result = response.GetAnswer();
                if (!string.IsNullOrEmpty(result))
                {
                    TimeSetPoints = ConvertStringToPoints(result);
                    IEnumerable<Point> newPoints = CreateSetPoints(TimeSetPoints, ParameterSetPoints);
                    // If the pairing produced nothing because the lengths differ, this truncation
                    // loop runs zero times. Both lists then become empty, and the chart is left
                    // unchanged.
                    if (newPoints?.Count() != TimeSetPoints?.Count())
                    {
                        List<double> tmp = new List<double>();
                        for (int i = 0; i < newPoints?.Count(); i++)
                        {
                            tmp.Add(TimeSetPoints.ElementAt(i));
                        }
                        TimeSetPoints = tmp;
                    }

                    if (newPoints?.Count() != ParameterSetPoints.Count())
                    {
                        List<double> tmp = new List<double>();
                        for (int i = 0; i < newPoints?.Count(); i++)
                        {
                            tmp.Add(ParameterSetPoints.ElementAt(i));
                        }
                        ParameterSetPoints = tmp;
                    }
                    // At least two points are needed to draw a step or ramp. A single point
                    // updates the refreshed table but not the chart.
                    if (newPoints != null && newPoints?.Count() > MinimumPointstoDraw)
                    {
                        IEnumerable<ChartPoint> listPoints = CreateSequencePoints(newPoints);
                        if (listPoints != null)
                        {
                            // Handlers are detached while rows are written, so each assignment
                            // does not trigger UpdateChart and redraw mid-update.
                            UnRegisterTableListEvents();
                            // The loop assumes the device returned no more points than the table
                            // has rows. A longer reply would index past WaveformListTable.
                            for (int index = 0; index < ParameterSetPoints.Count(); index++)
                            {
                                WaveformListTable[index].Parameter = ParameterSetPoints.ElementAt(index).ToString();
                                WaveformListTable[index].Time = TimeSetPoints.ElementAt(index).ToString();
                                Point point = WaveformListTable[index];
                                UpdatePoint(point.Parameter, point.Time, point.No);
                            }
                            RegisterTableListEvents();

                            // The mutex keeps clearing and refilling the chart as one unit with
                            // respect to other holders of UpdateCustomSeries.
                            UpdateCustomSeries.WaitOne();
                            ClearChart();
                            AddChartPoints(listPoints);
                            InitiateEnabled = WaveformListTable.Any((_point) => !string.IsNullOrEmpty(_point.Parameter) && !string.IsNullOrEmpty(_point.Time));
                            UpdateCustomSeries.ReleaseMutex();
                        }
                    }
                }
            }
            SynchronizeDispatcher.InvokeDispatcher(() => RefreshPoints());
        }

        /// <summary>
        /// Creates the sequence points.
        /// </summary>
        /// <param name="NewPoints">The new points.</param>
        /// <returns></returns>
        protected abstract IEnumerable<ChartPoint> CreateSequencePoints(IEnumerable<Point> NewPoints);
        /// <summary>
        /// Converts the string to points.
        /// </summary>
        /// <param name="answer">The answer.</param>
        /// <returns></returns>
        private IEnumerable<double> ConvertStringToPoints(string answer)
        {
            try
            {
                string[] result = answer.Split(PointsSpliter);

                // A single bad token fails the whole list and returns null. Parsing uses the
                // invariant culture, so "1.5" reads the same under any locale.
                return result?.Select((value) => double.Parse(value, CultureInfo.InvariantCulture)).ToList();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Chart

        /// <summary>
        /// Creates the list.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <returns></returns>
        protected IEnumerable<ChartPoint> CreateList(IEnumerable<Point> points)
        {
            // Rows are expected to hold parseable numbers. Empty rows throw, so callers pass only
            // complete points.
            return waveformTableService.GetList(points.Select(point => new TablePoint(double.Parse(point.Time), double.Parse(point.Parameter))))
                .Select((point, index) => new ChartPoint(point.X, point.Y, index + 1));
        }
        /// <summary>
        /// Creates the wave.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <returns></returns>
        protected IEnumerable<ChartPoint> CreateWave(IEnumerable<Point> points)
        {
            return waveformTableService.GetWave(points.Select(point => new TablePoint(double.Parse(point.Time), double.Parse(point.Parameter))))
                .Select((point, index) => new ChartPoint(point.X, point.Y, index + 1));
        }

        #endregion

        #endregion

        #region Update

        #region Table handling

        /// <summary>
        /// Updates the chart.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void UpdateChart(object sender, PropertyChangedEventArgs e)
        {
            // Handlers are detached during the update, because the service call can feed back into
            // row properties.
            UnRegisterTableListEvents();
            Point tablePoint = sender as Point;
            TablePoint point = UpdatePoint(tablePoint.Parameter, tablePoint.Time, tablePoint.No);
            // Redraws only when the row is either fully valid or fully cleared. A half-filled row
            // (one NaN) leaves the previous chart in place.
            if ((!double.IsNaN(point.X) && !double.IsNaN(point.Y)) ||
                (double.IsNaN(point.X) && double.IsNaN(point.Y)))
            {
                if (IsPointTableValid())
                {
                    DrawSequence();
                }
            }
            RegisterTableListEvents();
            InitiateEnabled = WaveformListTable.Any((_point) => !string.IsNullOrEmpty(_point.Parameter) && !string.IsNullOrEmpty(_point.Time));
        }


        /// <summary>
        /// Updates the point.
        /// </summary>
        /// <param name="Parameter">The parameter.</param>
        /// <param name="Time">The time.</param>
        /// <param name="No">The no.</param>
        /// <returns></returns>
        private TablePoint UpdatePoint(string Parameter, string Time, string No)
        {
            double maxParameter = GetMaxParameter();
            double minParameter = GetMinParameter();
            // Time limits are the same for list and wave. MaxTime equals MaxDwell (129600 s) and
            // MinTime equals MinDwell (0.001 s).
            return waveformTableService.HandlePoint(Parameter, Time, No, maxParameter, minParameter, MaxTime, MinTime);
        }

        /// <summary>
        /// Gets the maximum parameter.
        /// </summary>
        /// <returns></returns>
        protected double GetMaxParameter()
        {
            // NaN means no parameter kind is selected, or its limit is unreadable. Callers treat
            // NaN as nothing to validate or draw against.
            if (VoltageMode)
            {
                if (double.TryParse(MaxVoltage, out double voltage))
                {
                    return voltage;
                }
            }
            else if (CurrentMode)
            {
                if (double.TryParse(MaxCurrent, out double Current))
                {
                    return Current;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Gets the minimum parameter.
        /// </summary>
        /// <returns></returns>
        protected double GetMinParameter()
        {
            if (VoltageMode)
            {
                if (double.TryParse(MinVoltage, out double voltage))
                {
                    return voltage;
                }
            }
            else if (CurrentMode)
            {
                if (double.TryParse(MinCurrent, out double Current))
                {
                    return Current;
                }
            }
            return double.NaN;
        }

        #endregion

        #region Sequence

        /// <summary>
        /// Draws the sequence.
        /// </summary>
        protected void DrawSequence()
        {
            double maxParameter = GetMaxParameter();
            double minParameter = GetMinParameter();
            // Nothing is drawn until a voltage or current kind with parseable limits is chosen.
            if (!(double.IsNaN(maxParameter) || double.IsNaN(minParameter)))
            {
                if (waveformTableService.IsSequenceValid(maxParameter, minParameter, MaxTime, MinTime))
                {
                    var points = new List<ChartPoint>();

                    // With neither list nor wave selected, points stays empty and the chart is
                    // simply cleared.
                    if (ListMode)
                    {
                        points = waveformTableService.GetList()
                            .Select((point, index) => new ChartPoint(point.X, point.Y, index + 1)).ToList();
                    }
                    else if (WaveMode)
                    {
                        points = waveformTableService.GetWave()
                            .Select((point, index) => new ChartPoint(point.X, point.Y, index + 1)).ToList();
                    }

                    ClearChart();
                    AddChartPoints(points);
                }
            }
        }

        /// <summary>
        /// Clears the chart.
        /// </summary>
        protected void ClearChart()
        {
            SequencerChart.Clear();
        }

        /// <summary>
        /// Adds the chart points.
        /// </summary>
        /// <param name="Points">The points.</param>
        protected void AddChartPoints(IEnumerable<ChartPoint> Points)
        {
            SequencerChart.AddPoints(Points);
        }

        #endregion

        #region Table

        /// <summary>
        /// Gets or sets the waveform list table.
        /// </summary>
        /// <value>
        /// The waveform list table.
        /// </value>
        public ObservableCollection<Point> WaveformListTable
        {
            get
            {
                if (waveformListTable == null)
                {
                    waveformListTable = new ObservableCollection<Point>();
                }

                return waveformListTable;
            }
            set
            {
                waveformListTable = value;
            }
        }

        /// <summary>
        /// Initializes the table.
        /// </summary>
        private void InitializeTable()
        {
            // Each row is created with its 1-based number and its change handler.
            // RegisterTableListEvents then adds a second handler, and the next unregister clears
            // both.
            for (int i = 0; i < NumberOfCells; i++)
            {
                Point point = new Point(string.Empty, string.Empty, (i + 1).ToString());
                point.PropertyChanged += UpdateChart;
                WaveformListTable.Add(point);
            }
        }

        /// <summary>
        /// Registers the table list events.
        /// </summary>
        protected void RegisterTableListEvents()
        {
            for (int i = 0; i < NumberOfCells; i++)
            {
                WaveformListTable[i].PropertyChanged += UpdateChart;
            }
        }

        /// <summary>
        /// Unregisters the table list events.
        /// </summary>
        protected void UnRegisterTableListEvents()
        {
            for (int i = 0; i < NumberOfCells; i++)
            {
                // Removes every subscriber on each row, not only UpdateChart. Register must always
                // follow, or the table stops redrawing.
                WaveformListTable[i].ClearAllSubscribers();
            }
        }

        #endregion

        #region Clear

        /// <summary>
        /// Cleans the points.
        /// </summary>
        protected void CleanPoints()
        {
            for (int index = 0; index < WaveformListTable.Count; index++)
            {
                // Rows are replaced, not blanked, so the grid sees a Replace and the old handlers
                // are dropped with the old objects.
                WaveformListTable[index] = new Point("", "", WaveformListTable.ElementAt(index).No);
            }
            waveformTableService.Initialize(NumberOfCells);
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Refreshes the points.
        /// </summary>
        protected void RefreshPoints()
        {
            if (WaveformListTable.Count() > 0)
            {
                for (int i = 0; i < WaveformListTable.Count; i++)
                {
                    // Each row is fed back through the service so its stored table matches the
                    // grid. The row is then replaced so bindings refresh.
                    UpdatePoint(WaveformListTable.ElementAt(i).Parameter, WaveformListTable.ElementAt(i).Time, WaveformListTable.ElementAt(i).No);
                    WaveformListTable[i] = new Point(WaveformListTable.ElementAt(i).Parameter, WaveformListTable.ElementAt(i).Time,
                        WaveformListTable.ElementAt(i).No);
                }
            }
            RegisterTableListEvents();
            InitiateEnabled = WaveformListTable.Any((_point) => !string.IsNullOrEmpty(_point.Parameter) && !string.IsNullOrEmpty(_point.Time));
            DrawSequence();
        }
        #endregion

        #region Validate

        /// <summary>
        /// Determines whether [is point table valid].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is point table valid]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPointTableValid()
        {
            var MaxParameter = GetMaxParameter();
            var MinParameter = GetMinParameter();

            // Fully blank rows are skipped. A row with only one column filled, text that is not
            // numeric, or values out of range fails the table. With NaN limits, every filled row
            // fails.
            foreach (var point in WaveformListTable)
            {
                if ((string.IsNullOrEmpty(point.Parameter) || string.IsNullOrWhiteSpace(point.Parameter)) &&
                    (string.IsNullOrEmpty(point.Time) || string.IsNullOrWhiteSpace(point.Time)))
                {
                    continue;
                }

                // This is true when the parameter is filled and the time is blank, or the reverse,
                // so it is a half-filled row.
                if (!(string.IsNullOrEmpty(point.Parameter) || string.IsNullOrWhiteSpace(point.Parameter)) ==
                      (string.IsNullOrEmpty(point.Time) || string.IsNullOrWhiteSpace(point.Time)))
                {
                    return false;
                }
                if (double.TryParse(point.Time, out double time) &&
                    double.TryParse(point.Parameter, out double parameter))
                {
                    if (parameter <= MaxParameter && parameter >= MinParameter && time <= MaxTime && time >= MinTime)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the points table.
        /// </summary>
        /// <returns></returns>
        private bool ValidatePointsTable()
        {
            bool isValid = true;
            bool isEmptyRowFound = false;
            // The filled rows must form a contiguous block from the top. Any filled row after a
            // blank one invalidates the table, because the device receives values without row
            // numbers.
            for (int i = 0; i < WaveformListTable.Count(); i++)
            {
                if (IsRowEmpty(WaveformListTable[i].Parameter, WaveformListTable[i].Time))
                {
                    isEmptyRowFound = true;
                }
                else
                {
                    if (isEmptyRowFound)
                    {
                        isValid = false;
                        break;
                    }
                    else if (!IsRowValid(WaveformListTable[i].Parameter, WaveformListTable[i].Time))
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            if (!isValid)
                NotifyErrorMessage(UserDialogMessages.OperationFailedInvalidTable);

            return isValid;
        }

        /// <summary>
        /// Determines whether [is row valid] [the specified parameter].
        /// </summary>
        /// <param name="Parameter">The parameter.</param>
        /// <param name="Time">The time.</param>
        /// <returns></returns>
        private bool IsRowValid(string Parameter, string Time)
        {
            // Each pairing rejects a row where exactly one column is blank. Since a non-blank row
            // reaches here, this amounts to requiring both columns to be filled.
            if (string.IsNullOrEmpty(Parameter) != string.IsNullOrEmpty(Time))
            {
                return false;
            }
            else if (string.IsNullOrWhiteSpace(Parameter) != string.IsNullOrWhiteSpace(Time))
            {
                return false;
            }
            else if (string.IsNullOrEmpty(Parameter) != string.IsNullOrWhiteSpace(Time))
            {
                return false;
            }
            else if (string.IsNullOrWhiteSpace(Parameter) != string.IsNullOrEmpty(Time))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Determines whether [is row empty] [the specified parameter].
        /// </summary>
        /// <param name="Parameter">The parameter.</param>
        /// <param name="Time">The time.</param>
        /// <returns></returns>
        private bool IsRowEmpty(string Parameter, string Time)
        {
            // A row is empty when both columns are null, empty or whitespace, in any combination.
            if (string.IsNullOrEmpty(Parameter) && string.IsNullOrEmpty(Time))
            {
                return true;
            }
            else if (string.IsNullOrWhiteSpace(Parameter) && string.IsNullOrWhiteSpace(Time))
            {
                return true;
            }
            else if (string.IsNullOrEmpty(Parameter) && string.IsNullOrWhiteSpace(Time))
            {
                return true;
            }
            else if (string.IsNullOrWhiteSpace(Parameter) && string.IsNullOrEmpty(Time))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Initials the class.
        /// </summary>
        private void InitialClass()
        {
            InitialWaveformSetting();
            waveformTableService.Initialize(NumberOfCells);
            DataGridTableEnabled = false; ReadEnable = true; LoadSequenceEnable = true; StoreEnable = true;
            TimeTitle = UnknownSequenceModeTitle; ParameterTitle = ParameterTxt;
            // NaN trigger delay limits make range checks pass in Validation but fail in
            // SetTriggerDelay and GetTriggerDelay, until a subclass sets real limits.
            MaxTriggerDelay = double.NaN;
            MinTriggerDelay = double.NaN;
            MaxVoltage = string.Empty; MinVoltage = string.Empty;
            MaxCurrent = string.Empty; MinCurrent = string.Empty;
            // The minimums are fixed at 0. The maximums come from the product as strings and are
            // parsed later.
            MaxVoltage = Product.GetMaxVoltage();
            MinVoltage = 0.ToString();
            MaxCurrent = Product.GetMaxCurrent();
            MinCurrent = 0.ToString();
            StoreVisibility = Visibility.Visible;
            SequencerStaticChartMode = true;
        }

        /// <summary>
        /// Initials the waveform setting.
        /// </summary>
        protected virtual void InitialWaveformSetting()
        {
            // Resetting each exclusive group means setting both sides to false. The radio-button
            // setters ignore a lone uncheck, so the backing fields are cleared first and the
            // setters then notify the view.
            if (fixMode)
            {
                // Leaving fixed mode disables initiation, as the FixMode setter does.
                InitiateEnabled = false;
            }
            continuousOnMode = false; continuousOffMode = false; voltageMode = false; currentMode = false;
            listMode = false; waveMode = false; fixMode = false; onceMode = false; autoMode = false; bUSMode = false; eXTMode = false;
            tTLTTRIGMode = false; tTLTFSTRMode = false; tTLTOFFMode = false;
            TriggerDelay = string.Empty; Counter = string.Empty;
            ContinuousOnMode = false; ContinuousOffMode = false;
            VoltageMode = false; CurrentMode = false;
            ListMode = false; WaveMode = false;
            OnceMode = false; TTLTTRIGMode = false; TTLTFSTRMode = false; TTLTOFFMode = false;
            AutoMode = false; BUSMode = false; EXTMode = false;
            SetFixParameterProperty(string.Empty);

            // Rows are blanked in place with handlers detached, so clearing every cell triggers no
            // redraw. The handlers are attached again afterwards.
            UnRegisterTableListEvents();
            for (int index = 0; index < WaveformListTable.Count; index++)
            {
                WaveformListTable.ElementAt(index).Parameter = string.Empty;
                WaveformListTable.ElementAt(index).Time = string.Empty;
            }
            RegisterTableListEvents();
        }
        #endregion

        #endregion

        #region File handling

        /// <summary>
        /// Gets all properties.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            // Each key is emitted only when its value is set. In fixed mode the fixed value
            // replaces the parameters and times lists. Any exception makes the whole result null.
            try
            {
                var dictionary = new Dictionary<string, string>();
                if (GetSequenceMode() != null)
                {
                    if (!dictionary.ContainsKey(SequenceProperty))
                    {
                        dictionary.Add(SequenceProperty, GetSequenceMode());
                    }
                }
                if (GetFixParameterPropertry() != null && IsFixMode())
                {
                    if (!dictionary.ContainsKey(FixParameterProperty))
                    {
                        dictionary.Add(FixParameterProperty, GetFixParameterPropertry());
                    }
                }
                if (GetParameterMode() != null)
                {
                    if (!dictionary.ContainsKey(ValueProperty))
                    {
                        dictionary.Add(ValueProperty, GetParameterMode());
                    }
                }
                if (GetParametersValues() != null && !IsFixMode())
                {
                    if (!dictionary.ContainsKey(ParametersProperty))
                    {
                        dictionary.Add(ParametersProperty, GetParametersValues());
                    }
                }
                if (GetTimesValues() != null && !IsFixMode())
                {
                    if (!dictionary.ContainsKey(TimesProperty))
                    {
                        dictionary.Add(TimesProperty, GetTimesValues());
                    }
                }
                if (GetStep() != null)
                {
                    if (!dictionary.ContainsKey(StepProperty))
                    {
                        dictionary.Add(StepProperty, GetStep());
                    }
                }
                if (GetCounter() != null)
                {
                    if (!dictionary.ContainsKey(CounterProperty))
                    {
                        dictionary.Add(CounterProperty, GetCounter());
                    }
                }
                if (GetContinuousMode() != null)
                {
                    if (!dictionary.ContainsKey(ContinuousProperty))
                    {
                        dictionary.Add(ContinuousProperty, GetContinuousMode());
                    }
                }
                if (GetTTLTriggerMode() != null)
                {
                    if (!dictionary.ContainsKey(TTLTrgProperty))
                    {
                        dictionary.Add(TTLTrgProperty, GetTTLTriggerMode());
                    }
                }
                if (GetTriggerDelay() != null)
                {
                    if (!dictionary.ContainsKey(TrgDelProperty))
                    {
                        dictionary.Add(TrgDelProperty, GetTriggerDelay());
                    }
                }
                if (GetTriggerSource() != null)
                {
                    if (!dictionary.ContainsKey(TrgSrcProperty))
                    {
                        dictionary.Add(TrgSrcProperty, GetTriggerSource());
                    }
                }
                return dictionary;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Gets the sequence mode.
        /// </summary>
        /// <returns></returns>
        protected abstract string GetSequenceMode();

        /// <summary>
        /// Gets the operating mode.
        /// </summary>
        /// <returns></returns>
        private string GetParameterMode()
        {
            if (VoltageMode)
            {
                return VoltProperty;
            }
            else if (CurrentMode)
            {
                return CurrProperty;
            }
            return null;
        }

        /// <summary>
        /// Parses the row.
        /// </summary>
        /// <param name="RowNumber">The row number.</param>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        private string ParseRow(int RowNumber, string content, char[] Spliter)
        {
            string result = string.Empty;
            // A row is "key value" split on spaces. Empty parts are dropped, so repeated spaces
            // are harmless. More than two tokens are reported as too many parameters.
            string[] message = content.Split(Spliter);
            if (message == null)
            {
                result = string.Format(UserDialogMessages.UnknownProperty, RowNumber);
            }
            message = message.Where((part) => !string.IsNullOrEmpty(part)).ToArray();
            if (message == null)
            {
                result = string.Format(UserDialogMessages.UnknownProperty, RowNumber);
            }
            else if (message.Length < 2)
            {
                result = string.Format(UserDialogMessages.ParameterAreMissing, RowNumber);
            }
            else if (message.Length > 2)
            {
                result = string.Format(UserDialogMessages.TooManyParameters, RowNumber);
            }
            else
            {
                string type = message[0].Trim();
                string value = message[1].Trim();
                if (string.IsNullOrEmpty(type) || string.IsNullOrWhiteSpace(type))
                {
                    result = string.Format(UserDialogMessages.UnknownProperty, RowNumber);
                }
                else if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    result = string.Format(UserDialogMessages.UnknownParameter, RowNumber);
                }
                else
                {
                    // Both key and value are matched in lower case, so the setters below only ever
                    // receive lower-case values.
                    type = type.ToLower(); value = value.ToLower();
                    switch (type)
                    {
                        case SequenceProperty:
                            if (!SetSequenceMode(value))
                            {
                                result = string.Format(UserDialogMessages.SequenceModeInvalidValue, RowNumber);
                            }
                            break;
                        case FixParameterProperty:
                            if (!SetFixParameterProperty(value))
                            {
                                result = string.Format(UserDialogMessages.SequenceModeInvalidValue, RowNumber);
                            }
                            break;
                        case ValueProperty:
                            if (!SetParameterMode(value))
                            {
                                result = string.Format(UserDialogMessages.ParameterModeInvalidValue, RowNumber);
                            }
                            break;
                        case ParametersProperty:
                            if (!SetParametersValues(value))
                            {
                                result = string.Format(UserDialogMessages.ParametersInvalidValue, RowNumber);
                            }
                            break;
                        case TimesProperty:
                            if (!SetTimesValues(value))
                            {
                                result = string.Format(UserDialogMessages.TimesInvalidValue, RowNumber);
                            }
                            break;
                        case StepProperty:
                            if (!SetStep(value))
                            {
                                result = string.Format(UserDialogMessages.StepModeInvalidValue, RowNumber);
                            }
                            break;
                        case CounterProperty:
                            if (!SetCounter(value))
                            {
                                result = string.Format(UserDialogMessages.CounterInvalidValue, RowNumber);
                            }
                            break;
                        case ContinuousProperty:
                            if (!SetContinuousMode(value))
                            {
                                result = string.Format(UserDialogMessages.ContinuousModeInvalidValue, RowNumber);
                            }
                            break;
                        case TTLTrgProperty:
                            if (!SetTTLTriggerMode(value))
                            {
                                result = string.Format(UserDialogMessages.TTLTriggerModeInvalidValue, RowNumber);
                            }
                            break;
                        case TrgSrcProperty:
                            if (!SetTriggerSource(value))
                            {
                                result = string.Format(UserDialogMessages.TriggerSourceInvalidValue, RowNumber);
                            }
                            break;
                        case TrgDelProperty:
                            if (!SetTriggerDelay(value))
                            {
                                result = string.Format(UserDialogMessages.TriggerDelayInvalidValue, RowNumber);
                            }
                            break;
                        default:
                            result = string.Format(UserDialogMessages.UnknownProperty, RowNumber);
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the trigger delay.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetTriggerDelay(string Value)
        {
            if (string.IsNullOrEmpty(Value) || string.IsNullOrWhiteSpace(Value))
            {
                return false;
            }
            else
            {
                // A numeric delay is accepted only within the device limits. While those are NaN,
                // any numeric value is refused.
                if (double.TryParse(Value, out double tmp))
                {
                    if (tmp <= MaxTriggerDelay && tmp >= MinTriggerDelay)
                    {
                        TriggerDelay = Value;
                        return true;
                    }
                }
                else
                {
                    if (Value.ToLower() == MaxParameterPrefix || Value.ToLower() == MinParameterPrefix)
                    {
                        TriggerDelay = Value;
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Gets the trigger delay.
        /// </summary>
        /// <returns></returns>
        private string GetTriggerDelay()
        {
            // Only a value that would pass SetTriggerDelay is saved, so a saved file always loads
            // back. TriggerDelay must not be null here.
            if (double.TryParse(TriggerDelay, out double _tmp))
            {
                if (_tmp <= MaxTriggerDelay && _tmp >= MinTriggerDelay)
                {
                    return TriggerDelay;
                }
            }
            else
            {
                if (TriggerDelay.ToLower() == MaxParameterPrefix || TriggerDelay.ToLower() == MinParameterPrefix)
                {
                    return TriggerDelay;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the trigger source.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetTriggerSource(string Value)
        {
            if (Value == BUSParameter)
            {
                BUSMode = true;
                return true;
            }
            else if (Value == EXTParameter)
            {
                EXTMode = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the trigger source.
        /// </summary>
        /// <returns></returns>
        private string GetTriggerSource()
        {
            if (BUSMode)
            {
                return BUSParameter;
            }
            else if (EXTMode)
            {
                return EXTParameter;
            }
            return null;
        }

        /// <summary>
        /// Sets the TTL trigger mode.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetTTLTriggerMode(string Value)
        {
            if (Value == TTLTFSTRParameterTxt)
            {
                TTLTFSTRMode = true;
                return true;
            }
            else if (Value == TTLTTRIGParameterTxt)
            {
                TTLTTRIGMode = true;
                return true;
            }
            else if (Value == TTLTOFFParameterTxt)
            {
                TTLTOFFMode = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the TTL trigger mode.
        /// </summary>
        /// <returns></returns>
        private string GetTTLTriggerMode()
        {
            if (TTLTFSTRMode)
            {
                return TTLTFSTRParameterTxt;
            }
            else if (TTLTTRIGMode)
            {
                return TTLTTRIGParameterTxt;
            }
            else if (TTLTOFFMode)
            {
                return TTLTOFFParameterTxt;
            }
            return null;
        }

        /// <summary>
        /// Sets the continuous mode.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetContinuousMode(string Value)
        {
            if (Value == ContinuousOnTxtParameter)
            {
                ContinuousOnMode = true;
                return true;
            }
            else if (Value == ContinuousOffTxtParameter)
            {
                ContinuousOffMode = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the continuous mode.
        /// </summary>
        /// <returns></returns>
        private string GetContinuousMode()
        {
            if (ContinuousOnMode)
            {
                return ContinuousOnTxtParameter;
            }
            else if (ContinuousOffMode)
            {
                return ContinuousOffTxtParameter;
            }
            return null;
        }

        /// <summary>
        /// Sets the counter.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetCounter(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return false;
            }
            else
            {
                // Any integer is accepted from a file, including negatives or values above 9999.
                // The Counter validation then flags it in the UI.
                if (int.TryParse(Value, out int tmp))
                {
                    Counter = Value;
                    return true;
                }
                else if (Value.ToLower() == InfParameter || Value.ToLower() == InfinityParameter)
                {
                    Counter = Value;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Gets the counter.
        /// </summary>
        /// <returns></returns>
        private string GetCounter()
        {
            if (string.IsNullOrEmpty(Counter))
            {
                return null;
            }
            else
            {
                if (int.TryParse(Counter, out int tmp))
                {
                    return Counter;
                }
                else if (Counter.ToLower() == InfParameter || Counter.ToLower() == InfinityParameter)
                {
                    return Counter;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets the step.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetStep(string Value)
        {
            if (Value == OnceParameter)
            {
                OnceMode = true;
                return true;
            }
            else if (Value == AutoParameter)
            {
                AutoMode = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the step.
        /// </summary>
        /// <returns></returns>
        private string GetStep()
        {
            if (OnceMode)
            {
                return OnceParameter;
            }
            else if (AutoMode)
            {
                return AutoParameter;
            }
            return null;
        }

        /// <summary>
        /// Sets the parameters values.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetParametersValues(string Value)
        {
            IEnumerable<double> values = ConvertStringToPoints(Value);
            if (values != null)
            {
                // The list may be shorter than the table but not longer. Surplus rows keep their
                // cleared contents.
                if (values.Count() <= NumberOfCells)
                {
                    for (int i = 0; i < values.Count(); i++)
                    {
                        WaveformListTable[i].Parameter = values.ElementAt(i).ToString();
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Gets the parameters values.
        /// </summary>
        /// <returns></returns>
        private string GetParametersValues()
        {
            string result = string.Empty;
            foreach (var point in WaveformListTable)
            {
                if (!string.IsNullOrEmpty(point.Parameter) && !string.IsNullOrWhiteSpace(point.Parameter))
                {
                    // Values are joined with commas and the trailing comma is removed. For
                    // example, rows 5, 10 and blank give "5,10".
                    result += point.Parameter + PointsSpliter[0];
                }
            }

            if (result != string.Empty)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the times values.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetTimesValues(string Value)
        {
            IEnumerable<double> values = ConvertStringToPoints(Value);
            if (values != null)
            {
                if (values.Count() <= NumberOfCells)
                {
                    for (int i = 0; i < values.Count(); i++)
                    {
                        WaveformListTable[i].Time = values.ElementAt(i).ToString();
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Gets the times values.
        /// </summary>
        /// <returns></returns>
        private string GetTimesValues()
        {
            string result = string.Empty;
            foreach (var point in WaveformListTable)
            {
                // The filter is on Parameter, not Time, so the saved times line up with the saved
                // parameters row for row.
                if (!string.IsNullOrEmpty(point.Parameter) && !string.IsNullOrWhiteSpace(point.Parameter))
                {
                    result += point.Time + PointsSpliter[0];
                }
            }
            if (result != string.Empty)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the parameter mode.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns>True, if the value was valid. False, otherwise</returns>
        private bool SetParameterMode(string Value)
        {
            // Both the short and the long word are accepted, but only the short one is ever
            // written.
            if (Value == VoltProperty || Value == VoltageProperty)
            {
                VoltageMode = true;
                return true;
            }
            else if (Value == CurrProperty || Value == CurrentProperty)
            {
                CurrentMode = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates the TXT file.
        /// </summary>
        /// <param name="Path">The path.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private bool CreateTXTFile(string Path, IEnumerable<KeyValuePair<string, string>> data)
        {
            try
            {
                FileStream fs = new FileStream(Path, FileMode.Create);
                using (var writer = new StreamWriter(fs))
                {
                    foreach (var property in data)
                    {
                        writer.WriteLine(property.Key + " " + property.Value);
                    }
                }
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Creates the CSV file.
        /// </summary>
        /// <param name="Path">The path.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private bool CreateCSVFile(string Path, IEnumerable<KeyValuePair<string, string>> data)
        {
            try
            {
                FileStream fs = new FileStream(Path, FileMode.Create);
                using (var writer = new StreamWriter(fs))
                {
                    foreach (var property in data)
                    {
                        // A value containing commas, such as a points list, is quoted so the CSV
                        // keeps two columns. The reader undoes this.
                        if (property.Value.Contains(ExcelColumnSpliter))
                        {
                            writer.WriteLine(property.Key + "," + '\"' + property.Value + '\"');
                        }
                        else
                        {
                            writer.WriteLine(property.Key + "," + property.Value);
                        }
                    }
                }
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the CSV file rows.
        /// </summary>
        /// <param name="Path">The path.</param>
        /// <returns></returns>
        private IEnumerable<string> GetCSVFileRows(string Path)
        {
            try
            {
                FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                List<string> Rows = new List<string>();
                using (var reader = new StreamReader(fs))
                {
                    while (!reader.EndOfStream)
                    {
                        string tmp = reader.ReadLine();
                        // Only the first comma separates key from value. It becomes a space and
                        // the quotes are removed, giving the TXT "key value" form.
                        int index = tmp.IndexOf(ExcelColumnSpliter);
                        if (index >= 0)
                        {
                            var startBuilder = new StringBuilder(tmp);
                            startBuilder[index] = RowSpliter[0];
                            tmp = startBuilder.ToString();
                            tmp = tmp.Replace("\"", string.Empty);
                        }
                        Rows.Add(tmp);
                    }
                }
                fs.Close();
                return Rows;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the TXT file rows.
        /// </summary>
        /// <param name="Path">The path.</param>
        /// <returns></returns>
        private IEnumerable<string> GetTXTFileRows(string Path)
        {
            try
            {
                TxtReader txtReader = new TxtReader(Path);
                string text = txtReader.ReadAllFile();
                txtReader.Dispose();
                string[] Separator = new string[1] { Environment.NewLine };
                // Splits only on the platform newline. A file with bare "\n" endings arrives as
                // one row and fails parsing.
                return text.Split(Separator, System.StringSplitOptions.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Executes the file rows.
        /// </summary>
        /// <param name="Rows">The rows.</param>
        private void ExecuteFileRows(IEnumerable<string> Rows)
        {
            try
            {
                // The table is cleared first, so loaded lists fill from row 1 with no leftovers.
                CleanPoints();

                List<String> result = Rows.Where((row) => !string.IsNullOrEmpty(row) && !string.IsNullOrWhiteSpace(row) && row != "\r\n" && row != "\n").ToList();
                for (int i = 0; i < result.Count; i++)
                {
                    // The "value" row is moved to the front, so the parameter kind and its limits
                    // are set before any values are checked. Any row containing "value" qualifies,
                    // and only the first one is moved.
                    if (!string.IsNullOrEmpty(result[i]) && result[i].Contains(ValueProperty))
                    {
                        string tmp = result[i];
                        result.RemoveAt(i);
                        result.Insert(0, tmp);
                        break;
                    }
                }
                // The row limit counts the raw rows, blank ones included, not the filtered list.
                // At most 11 lines are allowed.
                if (Rows.Count() <= MaxNumberOfRowsInFile)
                {
                    List<string> errors = new List<string>();
                    for (int i = 0; i < result.Count(); i++)
                    {
                        string tmp = null;
                        if (!string.IsNullOrWhiteSpace(result[i]))
                        {
                            // Error messages use the position after filtering and reordering,
                            // which can differ from the line number in the file.
                            tmp = ParseRow(i + 1, result[i], RowSpliter);
                        }
                        if (!string.IsNullOrWhiteSpace(tmp))
                        {
                            errors.Add(tmp);
                        }
                    }
                    string errorMessage = string.Empty;
                    if (errors.Count() > 0)
                    {
                        errorMessage += UserDialogMessages.FailedToLoadFile + Environment.NewLine;
                        foreach (string s in errors)
                        {
                            errorMessage += s + Environment.NewLine;
                        }
                    }
                    if (errorMessage != string.Empty)
                    {
                        // Any row error rolls back the whole load, so a partly applied file never
                        // remains.
                        InitialWaveformSetting();
                        NotifyErrorMessage(errorMessage);
                    }
                    // This runs even after a rollback, so the grid and chart always reflect the
                    // final table.
                    RefreshPoints();
                }
                else
                {
                    NotifyErrorMessage(UserDialogMessages.TooManyRowsInFile);
                }
            }
            catch
            {
                InitialWaveformSetting();
                NotifyErrorMessage(UserDialogMessages.UnkownFileStructure);
            }
        }

        #endregion
        #region Real time chart

        /// <summary>
        /// Shows the real time chart.
        /// </summary>
        private void ShowRealTimeChart()
        {
            // Only one chart is visible at a time. Monitoring runs only while the real-time chart
            // is shown.
            SequencerChart.IsChartVisible(false);
            RealTimeChart.IsChartVisible(true);
            StartMonitor();
            SequencerRealTimeChartMode = true;
        }

        /// <summary>
        /// Shows the sequencer chart.
        /// </summary>
        private void ShowSequencerChart()
        {
            StopMonitor();
            SequencerChart.IsChartVisible(true);
            RealTimeChart.IsChartVisible(false);
            SequencerStaticChartMode = true;
        }

        /// <summary>
        /// Starts the monitor.
        /// </summary>
        public void StartMonitor()
        {
            RealTimeChart.StartMonitor();
        }

        /// <summary>
        /// Stops the monitor.
        /// </summary>
        public void StopMonitor()
        {
            RealTimeChart.StopMonitor();
        }
        #endregion

        #region Override

        /// <summary>
        /// Handles the connection event.
        /// </summary>
        /// <param name="e">The <see cref="ConnectionStatusEventArgs"/> instance containing the event data.</param>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            // Step and counter controls follow the connection. This ignores fixed mode, which
            // disables them separately.
            StepModeEnabled = e.IsConnected;
            CounterEnabled = e.IsConnected;
        }
        /// <summary>
        /// Initials the view model.
        /// </summary>
        /// <returns></returns>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            FixValueVisibility = Visibility.Collapsed;
            // The order matters. The table must exist before InitialClass, whose mode resets
            // iterate rows and register handlers. The device settings are queried only after the
            // defaults are in place.
            ShowSequencerChart();
            waveformTableService.Initialize(NumberOfCells);
            InitializeTable(); RegisterTableListEvents();
            InitialClass();

            UpdateSequencerMemorySetting();

            AddValidationDelegate(Validation);
            IsViewModelInitialized = true;
        }
        /// <summary>
        /// Called when [activated changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TabStateEvent"/> instance containing the event data.</param>
        public override async Task OnActivatedChanged(object sender, TabStateEvent e)
        {
            await base.OnActivatedChanged(sender, e);
            // Monitoring stops when the tab is hidden. On return, the static chart is shown and
            // the real-time axes are reset to a 10 s window with the headroom limits.
            if (!e.IsActive)
            {
                StopMonitor();
            }
            else
            {
                ShowSequencerChart();
                RealTimeChart.ChangedAxes(10.0, MaxChartVoltage, MaxChartCurrent);
            }
        }
        #endregion
        #endregion
    }
}
