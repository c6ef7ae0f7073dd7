/*
 * Connects to a power supply, identifies it and prepares it for use, so that StartSession can
 * report whether communication is ready. StartSession(IDeviceProp, uint) opens the link for the
 * chosen interface and attaches a messages engine, then StartSession(uint) sends start-up messages
 * for the session language and waits. Each reply callback sends the next step: read back or
 * validate the address, query the identity, build the series-specific programming, configure it,
 * and for GEN also query the revision. Messages reach the engine through the keyed outgoing queue,
 * and a single ManualResetEvent, set by the ready, fatal-error and connection-failure paths,
 * releases the waiting session start.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceProgramming;
using Strings;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.Queue;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
	public class PowerSupplyAccess : BaseAccess, IDeviceAccess, IBaseDeviceAccess
	{
		/// <summary>
		/// Physical device
		/// </summary>
		public ISeries Product { get; private set; }
		/// <summary>
		/// Programming language
		/// </summary>
		public IProgramming Programming { get; private set; }

		public ELanguage Language { get; private set; }
		public ESeries Series { get; private set; }
		public uint Address { get; private set; }
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Returned by StartSession; reset to false at each session start and set true only when
		/// the identity (and, for GEN, revision) steps succeed.
		/// </summary>
		bool _communicationIsReady;
		/// <summary>
		/// Set by the first fatal error; only the constructors clear it, so later sessions on the
		/// same instance raise no further fatal event.
		/// </summary>
		bool _fatalErrorOccurred;
		/// <summary>
		/// Created unsignalled; StartSession resets it and waits on it, and the ready, fatal-error
		/// and connection-failure paths set it.
		/// </summary>
		ManualResetEvent _blockTheThread;
		/// <summary>
		/// Guards the check-and-set of _fatalErrorOccurred so that concurrent failures raise the
		/// fatal event at most once.
		/// </summary>
		Mutex _preventSendingFatalErrorTwice;
		IMessagesEngine _mProcessingMessages;
		/// <summary>
		/// The validation text a GEN set reply must carry for the address selection to count as
		/// accepted.
		/// </summary>
		const string OperationCompleteRequest = "OK";
		/// <summary>
		/// Created on first use by MessagesForSending, so every caller shares one queue per
		/// instance.
		/// </summary>
		IMessagesQueue _outgoingMessagesQueue;
		Object _mLockCommunicationReadyEvent = new Object();
		event CommunicationReadyEventHandler _communicationReadyEvent;
		Object _mLockFatalErrorEvent = new Object();
		event FatalErrorEventHandler _fatalErrorEvent;

		#region constructores
		/// <summary>
		/// Links the given engine at once, so StartSession(uint) can be called directly without
		/// opening a connection through StartSession(IDeviceProp, uint).
		/// </summary>
		public PowerSupplyAccess(ELanguage language, EInterface eInterface, IClient client, IMessagesEngine engine) : base(client)
		{
			InitializeInterface(language, eInterface);
			LinkCallbacks(engine);
			InitializeState();
		}

		/// <summary>
		/// Links no engine; StartSession(IDeviceProp, uint) sets the interface and language and
		/// creates and links one.
		/// </summary>
		public PowerSupplyAccess()
		{
			InitializeState();
		}
		#endregion

		#region getters/setter
		private void SetAddress(uint newValue)
		{
			Address = newValue;
		}

		private uint GetAddress()
		{
			return Address;
		}

		private String GetDeviceAddress()
		{
			return Address.ToString();
		}
		#endregion

		#region SCPI

		/// <summary>
		/// The address selection is sent as a non-validated message, and the follow-up address
		/// query carries the callback that checks the reply.
		/// </summary>
		private void InitForSCPI(uint address)
		{
			var behavior = GetProtocolInstance(ESeries.NONE, ELanguage.SCPI);

			var selectDevice = behavior.GetSetINSTrumentNSELectMessage(address.ToString(), null);
			selectDevice = ConfigureNonValidateMessage(behavior, selectDevice);
			var identity = behavior.GetQueryINSTrumentNSELectMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceSCPIStarProcessResponse));
			behavior.SendMultiManualMessages(new List<ISendMessage> { selectDevice, identity });

		}
		#endregion

		#region TDK-Lambda
		/// <summary>
		/// GEN sends only the selection; its callback handles the set reply and checks that the
		/// device answered with the accepted text.
		/// </summary>
		private void InitForFenleVikStar(uint address)
		{
			var behavior = GetProtocolInstance(ESeries.NONE, ELanguage.GEN);

			var selectDevice = behavior.GetSetINSTrumentNSELectMessage(address.ToString(), AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceSCPIStarProcessResponse));
			behavior.SendMultiManualMessages(new List<ISendMessage> { selectDevice });

		}
		#endregion

		#region TDK Lambda Custom
		private void InitForFenleVikEnhanced(uint address)
		{
			var behavior = GetProtocolInstance(ESeries.NONE, ELanguage.GENCustom);

			var selectDevice = behavior.GetSetINSTrumentNSELectMessage(address.ToString(), null);
			selectDevice = ConfigureNonValidateMessage(behavior, selectDevice);
			var identity = behavior.GetQueryINSTrumentNSELectMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceSCPIStarProcessResponse));
			behavior.SendMultiManualMessages(new List<ISendMessage> { selectDevice, identity });

		}
		#endregion

		#region EtherCAT
		/// <summary>
		/// The EtherCAT client is reconfigured while IO access is held, before any message is
		/// queued; Channel must be an IEtherCATClient or the cast throws.
		/// </summary>
		private void InitForEtherCAT()
		{
			IOAccess.AcquireAccess();
			((IEtherCATClient)Channel).Reconfig();
			IOAccess.LossAccess();
			var behavior = GetProtocolInstance(ESeries.NONE, ELanguage.SDOPDO);
			var queryEtherCATAddress = behavior.GetQueryINSTrumentNSELectMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceSCPIStarProcessResponse));
			behavior.SendMultiManualMessages(new List<ISendMessage> { queryEtherCATAddress });
		}
		#endregion

		#region Modbus
		/// <summary>
		/// Like EtherCAT, a Modbus device is first asked for its address; the reply goes to
		/// _getIdentityOfDeviceSCPIStarProcessResponse, which then selects it and asks its identity.
		/// </summary>
		private void InitForModbus()
		{
			var behavior = GetProtocolInstance(ESeries.NONE, ELanguage.Registers);
			var queryAddress = behavior.GetQueryINSTrumentNSELectMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceSCPIStarProcessResponse));
			behavior.SendMultiManualMessages(new List<ISendMessage> { queryAddress });
		}
		#endregion

		#region getIdentityOfDeviceProcessResponse
		/// <summary>
		/// Second handshake step for every language: it checks the reply to the start-up message,
		/// then queues the identity query whose answer goes to _getIdentityOfDeviceProcessResponse.
		/// </summary>
		private void _getIdentityOfDeviceSCPIStarProcessResponse(IReceivedMessage e)
		{
			if (e != null)
			{
				var language = Language;
				var behavior = GetProtocolInstance(ESeries.NONE, language);
				var deviceAddress = GetDeviceAddress();
				var messagesToSend = new List<ISendMessage>();
				if (language == ELanguage.SCPI)
				{

					// Replies of another message type send nothing and raise no fatal error here.
					var queryEtherCATAddress = e as ReceivedQueryMessage;
					if (queryEtherCATAddress != null)
					{
						int currentAddress;
						if (int.TryParse(queryEtherCATAddress.GetAnswer(), out currentAddress))
						{
							// The parsed number is compared as text with the session address; with
							// address 5 an answer of "05" parses to 5 and matches, while "3"
							// raises a fatal error.
							if (currentAddress.ToString() == deviceAddress)
							{
								var selectDevice = behavior.GetSetINSTrumentNSELectMessage(deviceAddress, null);
								messagesToSend.Add(ConfigureNonValidateMessage(behavior, selectDevice));
								messagesToSend.Add(behavior.GetQueryIDNMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceProcessResponse)));
							}
							else
							{
								FatalErrorOccurred(UserDialogMessages.OopsMessage);
							}
						}
						else
						{
							FatalErrorOccurred(UserDialogMessages.OopsMessage);
						}
					}

				}
				else if (language == ELanguage.GEN)
				{
					var gmResponse = e as ReceivedSetMessage;
					if (gmResponse != null)
					{
						// Any validation text other than the accepted one, including an empty one,
						// is fatal.
						if (gmResponse.GetReceivedValidationMessage() == OperationCompleteRequest)
						{
							messagesToSend.Add(behavior.GetSetINSTrumentNSELectMessage(deviceAddress, null));
							messagesToSend.Add(behavior.GetQueryIDNMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceProcessResponse)));
						}
						else
						{
							FatalErrorOccurred(UserDialogMessages.OopsMessage);
						}
					}
				}
				else if (language == ELanguage.GENCustom || language == ELanguage.SDOPDO || language == ELanguage.Registers)
				{
					var queryEtherCATAddress = e as ReceivedQueryMessage;
					if (queryEtherCATAddress != null)
					{
						int currentAddress;
						// Here any whole-number answer is accepted; unlike SCPI it is not compared
						// with the session address.
						if (int.TryParse(queryEtherCATAddress.GetAnswer(), out currentAddress))
						{
							int addressAsNumber;
							if (int.TryParse(currentAddress.ToString(), out addressAsNumber))
							{
								// EtherCAT messages are addressed through their EtherCATAddress
								// field instead, so no selection message is sent on that
								// interface.
								if (Interface != EInterface.EtherCAT)
								{
									var selectDevice = behavior.GetSetINSTrumentNSELectMessage(deviceAddress, null);
									messagesToSend.Add(ConfigureNonValidateMessage(behavior, selectDevice));
								}
								messagesToSend.Add(behavior.GetQueryIDNMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceProcessResponse)));
							}
							else
							{
								FatalErrorOccurred(UserDialogMessages.OopsMessage);
							}
						}
						else
						{
							FatalErrorOccurred(UserDialogMessages.OopsMessage);
						}
					}
				}

				// Nothing is sent when a branch raised a fatal error or the reply had an
				// unexpected type.
				if (messagesToSend.Any())
				{
					behavior.SendMultiManualMessages(messagesToSend);
				}
			}
		}

		/// <summary>
		/// Third handshake step: resolves the series from the identity answer, builds programming
		/// bound to that series and configures it; every path that does not return early ends in
		/// the fatal error at the bottom.
		/// </summary>
		private void _getIdentityOfDeviceProcessResponse(IReceivedMessage e)
		{
			if (e != null)
			{
				var response = e as ReceivedQueryMessage;
				if (response != null)
				{
					var identity = response.GetAnswer();
					if (!string.IsNullOrEmpty(identity) && !string.IsNullOrWhiteSpace(identity))
					{
						// Empty or whitespace answers, invalid identities and a resolved series of
						// NONE all fall through to the generic fatal error.
						if (ProductResolver.IsIDNValid(identity))
						{
							var series = ProductResolver.ResolveESeries(identity);
							if (series != ESeries.NONE)
							{
								var programming = ProtocolBehaviorResolver.GetProtocolBehavior(series, Language, messageToInsert => OnInsertMessageAuto(messageToInsert), multiMessagesToInsert => OnInsertMessagesAuto(multiMessagesToInsert));
								Programming = programming;
								// Product is assigned before the rated values are read, because
								// AddRatedValuesToProgrammingIfApplicable takes them from Product.
								Product = ProductResolver.ResolveSeriesProduct(identity);
								if (Interface == EInterface.Modbus || Interface == EInterface.EtherCAT)
								{
									AddRatedValuesToProgrammingIfApplicable(programming);
								}
								// Only these three DC series are configured; GenesysPlusAC reaches
								// a Configurate overload that throws, and any other series throws
								// ProtocolException.
								if (series == ESeries.ZPlus || series == ESeries.GenesysPlusDC || series == ESeries.Genesys)
								{
									var dcProgramming = (IDCProgramming)programming;
									Configurate(GetDeviceAddress(), dcProgramming, Language, Interface);
								}
								else if (series == ESeries.GenesysPlusAC)
								{
									Configurate((IACProgramming)programming, Language);
								}
								else
								{
									throw new ProtocolException();
								}
								// GEN is not ready yet: readiness is decided by the revision reply
								// in _getIdentityOfDeviceLANGProcessResponse.
								if (Language == ELanguage.GEN)
								{
									QueryLanguageLevel((IDCProgramming)programming);
								}
								else
								{
									_communicationIsReady = true;
									RaiseCommunicationReady();
								}
								// Returning here skips the generic fatal error below.
								return;
							}
						}
						else if (ProductResolver.IsDeviceOfFenleVik(identity))
						{
							ErrorMessage = UserDialogMessages.DeviceNotSupportedMessage;
							FatalErrorOccurred(UserDialogMessages.DeviceNotSupportedMessage);
						}
					}

				}
			}
			// The final step that is reached whenever the identity could not be resolved to a
			// supported series.
			FatalErrorOccurred(UserDialogMessages.OopsMessage);
		}
		#endregion

		#region ResponseProcesses
		/// <summary>
		/// Sent through the series programming just built, so the revision query uses the resolved
		/// series rather than the NONE-series instance.
		/// </summary>
		private void QueryLanguageLevel(IDCProgramming programming)
		{
			var queryREV = programming.GetQueryREVMessage(AddOnReceivedProcessMessageEvent(_getIdentityOfDeviceLANGProcessResponse));
			programming.SendMultiManualMessages(new List<ISendMessage> { queryREV });
		}

		/// <summary>
		/// Only a query reply that the device accepted can make the session ready; anything else,
		/// including null, is fatal.
		/// </summary>
		private void _getIdentityOfDeviceLANGProcessResponse(IReceivedMessage e)
		{
			var response = e as ReceivedQueryMessage;

			if (response != null && response.IsCommandAccepted())
			{
				// A revision answer that identifies a custom-language device is rejected as not
				// supported for GEN.
				if (!ProductResolver.IsGENLanguageCustomDevice(response.GetAnswer()))
				{
					_communicationIsReady = true;
					RaiseCommunicationReady();
				}
				else
				{
					_communicationIsReady = false;
					ErrorMessage = UserDialogMessages.DeviceNotSupportedMessage;
					FatalErrorOccurred(UserDialogMessages.DeviceNotSupportedMessage);
				}
			}
			else
			{
				_communicationIsReady = false;
				ErrorMessage = UserDialogMessages.OopsMessage;
				FatalErrorOccurred(UserDialogMessages.OopsMessage);
			}

		}
		#endregion

		#region Configuration

		/// <summary>
		/// Sends the start-up configuration for DC programming; GEN needs none, and any language
		/// outside these five throws ProtocolException.
		/// </summary>
		private static void Configurate(String deviceAddress, IDCProgramming programming, ELanguage language, EInterface eInterface)
		{
			var messagesToSend = new List<ISendMessage>();

			// Each message is converted to a non-validated message, so the batch goes out without
			// reply checks, keeping each original post delay.
			if (language == ELanguage.SCPI || language == ELanguage.GENCustom || language == ELanguage.SDOPDO || language == ELanguage.Registers)
			{
				if (eInterface != EInterface.EtherCAT)
				{
					var selectDevice = programming.GetSetINSTrumentNSELectMessage(deviceAddress, null);
					messagesToSend.Add(ConfigureNonValidateMessage(programming, selectDevice));
				}

				var errorEnable = programming.GetSetSYSTemERRorENABleMessage(null);
				messagesToSend.Add(ConfigureNonValidateMessage(programming, errorEnable));

				var clearMessage = programming.GetSetCLSMessage(null);
				messagesToSend.Add(ConfigureNonValidateMessage(programming, clearMessage));

				// The service request enable register is written with 0.
				var statusRegister = programming.GetSetSREMessage((0).ToString(), null);
				messagesToSend.Add(ConfigureNonValidateMessage(programming, statusRegister));
			}
			else if (language != ELanguage.GEN)
			{
				throw new ProtocolException();
			}

			if (messagesToSend.Any())
			{
				programming.SendMultiManualMessages(messagesToSend);
			}
		}

		private static void Configurate(IACProgramming programming, ELanguage language)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Rebuilds a message as a non-validated one with the same content; its post delay is
		/// carried over through SetPostDelay.
		/// </summary>
		private static ISendMessage ConfigureNonValidateMessage(IProgramming programming, ISendMessage message)
		{
			return programming.GetSetNonValidateMessage(message.GetContent(), SetPostDelay(message.GetPostDelay()));
		}

		/// <summary>
		/// Gives the Modbus or EtherCAT programmer the product's rated current, voltage and power
		/// as scale factors; other programmers are left unchanged.
		/// </summary>
		private void AddRatedValuesToProgrammingIfApplicable(IProgramming programming)
		{
			var dcProduct = Product as IDCSeries;
			if (dcProduct != null)
			{
				var modbusProgramming = programming as ModbusDeviceProgrammer;
				if (modbusProgramming != null)
				{
					// The rated strings are written with a decimal point, whatever the culture.
					modbusProgramming.CurrentScale = double.Parse(dcProduct.GetRatedCurrent(), CultureInfo.InvariantCulture);
					modbusProgramming.VoltageScale = double.Parse(dcProduct.GetRatedVoltage(), CultureInfo.InvariantCulture);
					modbusProgramming.PowerScale = double.Parse(dcProduct.GetRatedPower(), CultureInfo.InvariantCulture);
					return;
				}
				var etherCatProgramming = programming as EtherCatDeviceProgramming;
				if (etherCatProgramming != null)
				{
					etherCatProgramming.CurrentScaleFactor = double.Parse(dcProduct.GetRatedCurrent(), CultureInfo.InvariantCulture);
					etherCatProgramming.VoltageScaleFactor = double.Parse(dcProduct.GetRatedVoltage(), CultureInfo.InvariantCulture);
					etherCatProgramming.PowerScaleFactor = double.Parse(dcProduct.GetRatedPower(), CultureInfo.InvariantCulture);
					return;
				}
			}
			else if (Product is IACSeries)
			{
				// AC products are not supported on these interfaces.
				throw new NotSupportedException();
			}
		}
		#endregion

		#region internalFunctions
		private void InitializeInterface(ELanguage language, EInterface eInterface)
		{
			Interface = eInterface;
			Language = language;
		}
		private void InitializeState()
		{
			_communicationIsReady = false;
			_fatalErrorOccurred = false;
			_blockTheThread = new ManualResetEvent(false);
			_preventSendingFatalErrorTwice = new Mutex();
		}

		/// <summary>
		/// Every message the returned programming produces is routed back through
		/// OnInsertMessageAuto or OnInsertMessagesAuto into this instance's queue.
		/// </summary>
		private IProgramming GetProtocolInstance(ESeries series, ELanguage language)
		{
			return ProtocolBehaviorResolver.GetProtocolBehavior(series, language,
				messageToInsert => OnInsertMessageAuto(messageToInsert),
				multiMessagesToInsert => OnInsertMessagesAuto(multiMessagesToInsert));
		}

		/// <summary>
		/// Series stays ESeries.NONE here because nothing in this class assigns it, so all IEEE
		/// messages get an end-of-line.
		/// </summary>
		private void ConfigureEndOfLineIfIEEE(ISendMessage message)
		{
			if (Interface == EInterface.GPIB)
			{
				var series = Series;
				switch (series)
				{
					case ESeries.NONE:
					case ESeries.Genesys:
					case ESeries.ZPlus: message.AddEOL = true;
						break;
				}
			}
		}

		/// <summary>
		/// Stamps each EtherCAT message with the session address, which replaces the address
		/// selection used on other interfaces.
		/// </summary>
		private void ConfigureAddressIfEtherCAT(ISendMessage message)
		{
			if (Interface == EInterface.EtherCAT)
			{
				message.EtherCATAddress = Address;
			}
		}

		private IMessagesEngine CreateMessageEngine(IIOAccess ioAccess, IClient channel)
		{
			return new MessagesEngine(ioAccess, channel);
		}
		#endregion

		#region SendMessages

		/// <summary>
		/// Creates the options of a message without a private response process, using the given post delay
		/// </summary>
		/// <param name="postDelay"></param>
		/// <returns></returns>
		private static MessageOptions SetPostDelay(Int32 postDelay = 0)
		{
			// A delay of 0, the default, uses the options without a delay; for example 50 gives
			// MessageOptions(50, true).
			if (postDelay == 0)
			{
				return new MessageOptions(true);
			}
			else
			{
				return new MessageOptions(postDelay, true);
			}
		}
		/// <summary>
		/// When we need to use a private process, it creates a new instance of <see cref="MessageOptions"/>
		/// </summary>
		/// <param name="processResponse">specific processResponse</param>
		/// <returns></returns>
		private MessageOptions AddOnReceivedProcessMessageEvent(ReceivedMessageCallback processResponse)
		{
			return new MessageOptions(processResponse, true);
		}

		/// <summary>
		/// The queue is created with this instance's Key, the same key used to filter connection
		/// failures and to handle requests.
		/// </summary>
		IMessagesQueue MessagesForSending()
		{
			if (_outgoingMessagesQueue == null)
			{
				_outgoingMessagesQueue = new MessageQueue(Key);
			}
			return _outgoingMessagesQueue;
		}
		#endregion

		#region Interface

		/// <summary>
		/// Picks the start-up routine for the current language, then blocks on a pool thread until
		/// a ready or fatal signal arrives; WaitOne has no timeout, so this returns only after one
		/// of those paths or a connection failure sets the event.
		/// </summary>
		public async Task<bool> StartSession(uint address)
		{
			SetAddress(address);
			DiagnosticLog.LogInfo(StringTable.GetCachedString629());

			var language = Language;
			_communicationIsReady = false;
			// Reset comes before any message is queued, so a reply cannot set the event before the
			// wait starts and be lost.
			_blockTheThread.Reset();

			if (language == ELanguage.GEN)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString631());
				InitForFenleVikStar(address);
			}
			else if (language == ELanguage.SCPI)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString630());
				InitForSCPI(address);
			}
			else if (language == ELanguage.GENCustom)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString632());
				InitForFenleVikEnhanced(address);
			}
			else if (language == ELanguage.SDOPDO)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString633());
				InitForEtherCAT();
				
			}
			else if (language == ELanguage.Registers)
			{
				InitForModbus();
			}

			// The wait runs on a pool thread, so the caller's thread is not blocked while the
			// replies arrive.
			await Task.Run(() => WaitResponseOrError());

			if (_communicationIsReady == true)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString634());
			}
			else
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString635());
			}

			// False for any fatal error or connection failure, since only the ready paths set it
			// true.
			return _communicationIsReady;
		}

		/// <summary>
		/// Opens the connection named by the properties; when their type does not match the
		/// interface, or the interface has no case, connectionOpened stays false and nothing else
		/// is done.
		/// </summary>
		public async Task<bool> StartSession(IDeviceProp deviceProperties, uint adress)
		{
			DiagnosticLog.LogInfo(StringTable.GetCachedString636());
			var connectionOpened = false;
			SetAddress(adress);

			switch (deviceProperties.Interface)
			{
				case EInterface.LAN:
					var lanDevice = deviceProperties as LANDevice;
					if (lanDevice != null)
					{
						var lanIp = lanDevice.IP;
						DiagnosticLog.LogInfo(StringTable.GetCachedString637() + lanIp);
						connectionOpened = OpenLANConnection(lanIp);
					}
					break;
				case EInterface.USB:
					var usbDevice = deviceProperties as USBDevice;
					if (usbDevice != null)
					{
						var usbComPort = usbDevice.COMPort;
						DiagnosticLog.LogInfo(StringTable.GetCachedString638() + usbComPort);
						connectionOpened = OpenUSBConnection(usbComPort);
					}
					break;
				case EInterface.RS:
					var rsDevice = deviceProperties as RSDevice;
					if (rsDevice != null)
					{
						var rsComPort = rsDevice.COMPort;
						var baudRate = ((int)rsDevice.BaudRate).ToString();
						DiagnosticLog.LogInfo(StringTable.GetCachedString638() + rsComPort);
						DiagnosticLog.LogInfo(StringTable.GetCachedString639() + baudRate);
						connectionOpened = OpenRSConnection(baudRate, rsComPort);
					}
					break;
				case EInterface.GPIB:
					var ieeeDevice = deviceProperties as IEEEDevice;
					if (ieeeDevice != null)
					{
						var resource = ieeeDevice.Resource;
						DiagnosticLog.LogInfo(StringTable.GetCachedString640() + resource);
						connectionOpened = OpenIEEEConnection(resource);
					}
					break;
				case EInterface.Modbus:
					var modbusDevice = deviceProperties as ModbusDevice;
					if (modbusDevice != null)
					{
						var modbusIp = modbusDevice.IP;
						DiagnosticLog.LogInfo(StringTable.GetCachedString637() + modbusIp);
						connectionOpened = OpenModbusConnection(modbusIp);
					}
					break;
				case EInterface.EtherCAT:
					var etherCATDevice = deviceProperties as EtherCATDevice;
					if (etherCATDevice != null)
					{
						var etherCATInterface = etherCATDevice.EtherCATInterface;
						DiagnosticLog.LogInfo(StringTable.GetCachedString641() + etherCATInterface);
						connectionOpened = OpenEtherCATConnection(etherCATInterface);
					}
					break;
				case EInterface.Simulator:
					var simulatorDevice = deviceProperties as SimulatorDevice;
					if (simulatorDevice != null)
					{
						var simulatedIdentity = simulatorDevice.IDN;
						DiagnosticLog.LogInfo(StringTable.GetCachedString642() + simulatedIdentity);
						connectionOpened = OpenSimulatorConnection(simulatedIdentity);
					}
					break;
			}

			if (!connectionOpened)
			{
				DiagnosticLog.LogInfo(StringTable.GetCachedString644());
				return false;
			}

			DiagnosticLog.LogInfo(StringTable.GetCachedString643());
			// Language and interface are taken from the properties only after the link is open,
			// and a new engine on the current IOAccess and Channel is linked before the handshake.
			InitializeInterface(deviceProperties.Language, deviceProperties.Interface);
			LinkCallbacks(CreateMessageEngine(IOAccess, Channel));
			return await StartSession(GetAddress());
		}

		/// <summary>
		/// Detaches this instance from the engine; the connection itself is not closed here.
		/// </summary>
		public void StopSession()
		{
			UnlinkCallbacks(_mProcessingMessages);
		}

		/// <summary>
		/// Programming is assigned only by the identity step, so before a session reaches that
		/// point it is null here.
		/// </summary>
		public IReceivedMessage HandleRequest(ISendMessage message)
		{
			var receivedMessage = _mProcessingMessages.HandleRequest(message, Key);
			return Programming.CreateResponse(receivedMessage);
		}
		#endregion

		#region Callbacks
		/// <summary>
		/// Null messages are dropped; others get their end-of-line and EtherCAT address set before
		/// they are queued.
		/// </summary>
		private void OnInsertMessageAuto(ISendMessage e)
		{
			if (e == null)
			{
				return;
			}

			ConfigureEndOfLineIfIEEE(e);
			ConfigureAddressIfEtherCAT(e);

			MessagesForSending().InsertMessage(e);
		}

		/// <summary>
		/// The whole batch is configured first and then queued in one call.
		/// </summary>
		private void OnInsertMessagesAuto(IEnumerable<ISendMessage> ems)
		{
			if (ems == null)
			{
				return;
			}

			foreach (var em in ems)
			{
				ConfigureEndOfLineIfIEEE(em);
				ConfigureAddressIfEtherCAT(em);
			}

			MessagesForSending().InsertMessage(ems);
		}
		#endregion

		#region Events
		/// <summary>
		/// After linking, each message put in the queue reaches the engine through OnMessageReady,
		/// and engine failures reach HandleConnectionFail.
		/// </summary>
		private void LinkCallbacks(IMessagesEngine processingMessages)
		{
			_mProcessingMessages = processingMessages;
			processingMessages.FailedProcessMessageEvent += HandleConnectionFail;
			MessagesForSending().ProcessMessagesEvent += processingMessages.OnMessageReady;
		}

		/// <summary>
		/// Must receive the same engine that was linked, or the handlers stay attached.
		/// </summary>
		private void UnlinkCallbacks(IMessagesEngine processingMessages)
		{
			processingMessages.FailedProcessMessageEvent -= HandleConnectionFail;
			MessagesForSending().ProcessMessagesEvent -= processingMessages.OnMessageReady;
		}

		void HandleConnectionFail(Object sender, FailedProcessMessageEventArgs fpme)
		{
			// Failures reported for a different sender key are ignored.
			if (fpme.SenderKey != Key) return;
			ConnectionFailed();
		}

		/// <summary>
		/// The event is also set here because when a fatal error was already raised,
		/// FatalErrorOccurred does not raise it again and the waiting session start would not be
		/// released.
		/// </summary>
		private void ConnectionFailed()
		{
			FatalErrorOccurred(CommunicationAlerts.ConnectionFailedOopsMessage);
			if (!_communicationIsReady)
			{
				_blockTheThread.Set();
			}
		}

		/// <summary>
		/// Raises the fatal error event only the first time a fatal error occurs
		/// </summary>
		/// <param name="errorMessage"></param>
		private void FatalErrorOccurred(String errorMessage)
		{
			if (_preventSendingFatalErrorTwice.WaitOne(0))
			{
				var raiseEvent = false;
				if (!_fatalErrorOccurred)
				{
					raiseEvent = true;
					_fatalErrorOccurred = true;
					if (string.IsNullOrEmpty(errorMessage))
					{
						errorMessage = UserDialogMessages.OopsMessage;
					}
				}
				_preventSendingFatalErrorTwice.ReleaseMutex();
				if (raiseEvent)
				{
					RaiseFatalError(errorMessage);
				}
			}
		}
		#endregion

		#region CommunicationReadyEvent

		/// <summary>
		/// Subscriptions are changed under a lock so that concurrent add and remove calls do not
		/// lose handlers.
		/// </summary>
		event CommunicationReadyEventHandler IDeviceAccess.ReadyToUse
		{
			add
			{
				lock (_mLockCommunicationReadyEvent)
				{
					_communicationReadyEvent += value;
				}
			}
			remove
			{
				lock (_mLockCommunicationReadyEvent)
				{
					_communicationReadyEvent -= value;
				}
			}
		}
		void RaiseCommunicationReady()
		{
			// The delegate is copied first so that the null check and the call use the same
			// instance even if a handler is removed meanwhile.
			var ev = _communicationReadyEvent;
			if (ev != null)
			{
				ev(this, new CommunicationReadyEvent());
			}
			// Set after the handlers run, so the session start returns only once they have
			// finished.
			_blockTheThread.Set();
		}
		#endregion

		#region FatalError

		event FatalErrorEventHandler IDeviceAccess.FatalError
		{
			add
			{
				lock (_mLockFatalErrorEvent)
				{
					_fatalErrorEvent += value;
				}
			}
			remove
			{
				lock (_mLockFatalErrorEvent)
				{
					_fatalErrorEvent -= value;
				}
			}
		}
		/// <summary>
		/// Like RaiseCommunicationReady, it also releases the session start; _communicationIsReady
		/// is not changed here.
		/// </summary>
		void RaiseFatalError(String errorMessage)
		{
			var ev = _fatalErrorEvent;
			if (ev != null)
			{
				ev(this, new FatalErrorEvent(errorMessage));
			}
			_blockTheThread.Set();
		}
		#endregion

		/// <summary>
		/// Info : <see cref="PowerSupplyAccess._blockTheThread" />
		/// </summary>
		private void WaitResponseOrError()
		{
			// Reset happens in StartSession, before the start-up messages are queued, so a ready or
			// fatal signal left over from an earlier session does not release this wait straight away.
			DiagnosticLog.LogInfo(StringTable.GetCachedString18());
			// Returns only when the ready, fatal-error or connection-failure path sets the event.
			_blockTheThread.WaitOne();
		}
	}
}
