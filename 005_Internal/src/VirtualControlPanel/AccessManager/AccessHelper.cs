/*
 * Keeps a process-wide registry of device accesses and the communication channels underneath them,
 * so that several accesses to the same device share one client connection. A request first looks
 * for a channel in the pool whose client targets the same device (AcquireSession via FindSession
 * and Matches). If none is found, it builds and opens a new client from the device properties
 * (CreateSession). It then wraps the channel in a binding with a base or power-supply access and
 * registers that binding in accesses under the access key. Removal and release run in the other
 * direction: unregister the binding, stop the access, then close the channel only when no
 * registered access still uses its client. Forced channels live in the pool's active list and are
 * identified by the session id, while channels opened for normal accesses sit in the standby list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Internal;
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Interfaces;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.AccessManager
{ /// <summary>
  /// Manage the access by the products
  /// </summary>
  public static class AccessHelper
  {
    /// <summary>
    /// Contains all access taken by the products
    /// </summary>
    private static readonly Dictionary<Guid, ChannelBinding> accesses;

    /// <summary>
    /// Contains one instance of each channel per real communication instance
    /// </summary>
    private static readonly ChannelPool channels;

    /// <summary>
    /// Stored the access taken by the main connection
    /// </summary>
    private static ChannelBinding mainAccess;

    /// <summary>
    /// State shared by every method: accesses maps each registered access Key to its binding,
    /// channels holds active (forced) and standby sessions, and mainAccess points at the binding
    /// registered as the main connection.
    /// </summary>
    static AccessHelper()
    {
      channels = new ChannelPool();

      // The pool gets IsSessionInUse as its SkipFilter delegate; it answers from the accesses
      // dictionary at call time, so it sees bindings registered after construction.
      channels.SkipFilter = new ChannelPool.SessionPredicate(IsSessionInUse);

      accesses = new Dictionary<Guid, ChannelBinding>();

      mainAccess = null;
    }

    /// <summary>
    /// Check whether the given channel is still used by any access
    /// </summary>
    /// <param name="session">channel to look for</param>
    /// <returns>true when an access still uses the channel</returns>
    private static bool IsSessionInUse(ChannelSession session)
    {
      // A channel counts as in use when any registered binding returns it from GetSession,
      // compared with ==.
      return accesses.Any(entry => entry.Value.GetSession() == session);
    }

    #region Main connection

    /// <summary>
    /// Get the device access taken by main connection
    /// </summary>
    /// <returns></returns>
    public static IDeviceAccess GetMainDeviceAccess()
    {
      // Logging is skipped when there is no main binding or it has no session; the return below
      // still works in both cases.
      if (mainAccess != null && mainAccess.GetSession() != null)
      {
        DiagnosticLog.Write(Messages.ar.A() + FormatSession(mainAccess.GetSession()));
      }

      // Returns null when no main connection was registered or when its access is not an
      // IDeviceAccess; only GetDeviceAccess and OpenSession can set the main binding, and Remove
      // of its key clears it again.
      return mainAccess?.GetDeviceAccess() as IDeviceAccess;
    }

    #endregion

    #region base access

    /// <summary>
    /// Get the output base access defined by the given device parameters
    /// </summary>
    /// <param name="deviceProp">contains device parameters</param>
    /// <returns></returns>
    public static IBaseDeviceAccess GetBaseAccess(IDeviceProp deviceProp)
    {
      DiagnosticLog.Write(Messages.ar.a() + FormatDevice(deviceProp));
      DiagnosticLog.Write(Messages.ar.B() + FormatDevice(deviceProp));

      // Non-forced acquisition reuses a matching channel wherever it sits in the pool, and
      // otherwise opens a new client and parks it in the standby list.
      ChannelSession session = AcquireSession(deviceProp, false);
      if (session == null)
      {
        DiagnosticLog.Write(Messages.ar.b() + FormatDevice(deviceProp));
        return null;
      }
      DiagnosticLog.Write(Messages.ar.C() + FormatDevice(deviceProp));

      DiagnosticLog.Write(Messages.ar.c() + FormatDevice(deviceProp));
      // The kind of access depends only on the client type of the channel; see CreateBaseBinding.
      ChannelBinding binding = CreateBaseBinding(session);
      if (binding != null)
      {
        DiagnosticLog.Write(Messages.ar.D() + FormatDevice(deviceProp));
        // Base accesses are never registered as the main connection; Register throws if an access
        // with the same Key is already in accesses.
        Register(binding, false);
        return binding.GetDeviceAccess();
      }

      DiagnosticLog.Write(Messages.ar.d() + FormatDevice(deviceProp));
      // Only a standby channel that no registered access shares is closed here.
      ReleaseSession(session);

      return null;
    }

    #endregion

    #region SCPI public function

    #region Open Commuation

    /// <summary>
    /// Open a new communication for device. (open normally) 
    /// </summary>
    /// <param name="Address"></param>
    /// <param name="deviceProp"></param>
    /// <param name="IsMainConnection"></param>
    /// <returns></returns>
    public static async Task<IDeviceAccess> GetDeviceAccess(int Address, IDeviceProp deviceProp, bool IsMainConnection = false)
    {
      DiagnosticLog.Write(Messages.ar.ae() + FormatDevice(deviceProp));
      DiagnosticLog.Write(Messages.ar.B() + FormatDevice(deviceProp));

      // Same acquisition as GetBaseAccess; the device address is only used after a power-supply
      // access exists on the channel.
      ChannelSession session = AcquireSession(deviceProp, false);
      if (session == null)
      {
        DiagnosticLog.Write(Messages.ar.b() + FormatDevice(deviceProp));
        return null;
      }
      DiagnosticLog.Write(Messages.ar.C() + FormatDevice(deviceProp));

      DiagnosticLog.Write(Messages.ar.c() + FormatDevice(deviceProp));
      ChannelBinding binding = CreatePowerSupplyBinding(deviceProp, session);
      if (binding == null)
      {
        DiagnosticLog.Write(Messages.ar.aF() + FormatDevice(deviceProp));
        return null;
      }
      DiagnosticLog.Write(Messages.ar.af() + FormatDevice(deviceProp));

      IDeviceAccess access = binding.GetDeviceAccess() as IDeviceAccess;

      // The int address is cast to uint, so a negative address such as -1 is passed on as
      // 4294967295.
      if (await access.StartSession((uint)Address))
      {
        DiagnosticLog.Write(Messages.ar.aG() + FormatDevice(deviceProp));
        // The binding is registered only after StartSession succeeds, so a failed start leaves
        // nothing in accesses for the ReleaseSession call below to see.
        Register(binding, IsMainConnection);
        return access;
      }

      DiagnosticLog.Write(Messages.ar.ag() + FormatDevice(deviceProp));
      // On a failed start the channel is closed again if it is in standby and no other access
      // shares its client; a channel shared with other accesses stays open.
      ReleaseSession(session);

      return null;
    }

    /// <summary>
    /// Open a new communication for device and keep the error message when the session could not be started
    /// </summary>
    /// <param name="address"></param>
    /// <param name="deviceProp"></param>
    /// <param name="isMainConnection"></param>
    /// <returns></returns>
    private static async Task<Tuple<IDeviceAccess, string>> OpenSession(int address, IDeviceProp deviceProp, bool isMainConnection = false)
    {
      // Same sequence as GetDeviceAccess; the difference is the tuple result, which carries the
      // access's ErrorMessage when StartSession fails.
      DiagnosticLog.Write(Messages.ar.ae() + FormatDevice(deviceProp));
      DiagnosticLog.Write(Messages.ar.B() + FormatDevice(deviceProp));

      ChannelSession session = AcquireSession(deviceProp, false);
      if (session == null)
      {
        DiagnosticLog.Write(Messages.ar.b() + FormatDevice(deviceProp));
        // No channel could be found or opened, so both the access and the error message are null.
        return new Tuple<IDeviceAccess, string>(null, null);
      }
      DiagnosticLog.Write(Messages.ar.C() + FormatDevice(deviceProp));

      DiagnosticLog.Write(Messages.ar.c() + FormatDevice(deviceProp));
      ChannelBinding binding = CreatePowerSupplyBinding(deviceProp, session);
      if (binding == null)
      {
        DiagnosticLog.Write(Messages.ar.aF() + FormatDevice(deviceProp));
        return null;
      }
      DiagnosticLog.Write(Messages.ar.af() + FormatDevice(deviceProp));

      IDeviceAccess access = binding.GetDeviceAccess() as IDeviceAccess;

      if (await access.StartSession((uint)address))
      {
        DiagnosticLog.Write(Messages.ar.aG() + FormatDevice(deviceProp));
        Register(binding, isMainConnection);
        return new Tuple<IDeviceAccess, string>(access, null);
      }

      DiagnosticLog.Write(Messages.ar.ag() + FormatDevice(deviceProp));
      ReleaseSession(session);

      // The error text is read from the access after its session failed to start, and the binding
      // is not registered.
      return new Tuple<IDeviceAccess, string>(null, access.ErrorMessage);
    }

    #endregion

    #region Test device

    /// <summary>
    /// Open the device, test whether it is available and release it again
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <param name="address"></param>
    /// <returns></returns>
    public static async Task<TestResult> TestDeviceAvailable(IDeviceProp deviceProp, int address)
    {
      DiagnosticLog.Write(Messages.ar.aH() + FormatDevice(deviceProp));

      // The device is opened as a normal (non-main) connection; Item1 is the access on success,
      // Item2 the error message on failure.
      Tuple<IDeviceAccess, string> opened = await OpenSession(address, deviceProp, false);

      if (opened.Item1 != null)
      {
        DiagnosticLog.Write(Messages.ar.aH() + FormatDevice(deviceProp));
        DiagnosticLog.Write(Messages.ar.ah() + FormatDevice(deviceProp));

        // The test runs against the opened access and the given device properties before anything
        // is released.
        DeviceTest test = new DeviceTest(opened.Item1, deviceProp);
        TestResult result = test.TestDeviceAvailable();

        if (result.Succeeded)
        {
          DiagnosticLog.Write(Messages.ar.aI() + FormatDevice(deviceProp));
        }
        else
        {
          DiagnosticLog.Write(Messages.ar.ai() + FormatDevice(deviceProp));
        }

        // Remove unregisters the temporary access, stops its session and closes the channel if
        // nothing else uses it, whatever the test result was.
        Remove(opened.Item1.Key);

        return result;
      }

      DiagnosticLog.Write(Messages.ar.aH() + FormatDevice(deviceProp) + Messages.ar.aJ());

      // A failed open yields a TestResult built from the StartSession error message, which is null
      // when no channel could be acquired at all.
      return new TestResult(null, null, -1, opened.Item2);
    }

    #endregion

    #endregion

    #region public function

    #region Active connection

    /// <summary>
    /// Make the access with the given key the active instrument
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public static bool ActiveConnection(Guid guid)
    {
      DiagnosticLog.Write(string.Format(Messages.ar.E(), guid));
      DiagnosticLog.Write(string.Format(Messages.ar.e(), guid));

      // The guid is an access Key from accesses, not a forced-session id returned by ForceOpen.
      ChannelBinding binding = FindBinding(guid);

      if (binding != null)
      {
        DiagnosticLog.Write(string.Format(Messages.ar.F(), guid));

        IDeviceAccess access = binding.GetDeviceAccess() as IDeviceAccess;
        if (access != null)
        {
          // A known access whose connection is not open makes the call fail without sending
          // anything.
          if (!access.IsOpen())
          {
            DiagnosticLog.Write(string.Format(Messages.ar.f(), guid));
            return false;
          }

          // EtherCAT accesses need no selection command and return true at once; every other
          // interface sends an instrument-select command with the access address as text, and that
          // call's result is returned.
          if (access.Interface != EInterface.EtherCAT)
          {
            DiagnosticLog.Write(string.Format(Messages.ar.G(), guid));
            return access.Programming.SetINSTrumentNSELect(access.Address.ToString(), null);
          }

          return true;
        }
      }
      else
      {
        DiagnosticLog.Write(string.Format(Messages.ar.g(), guid));
      }

      // Reached when the key is unknown or the binding's access is not an IDeviceAccess.
      return false;
    }

    #endregion

    #region Copy active SCPI connection Status

    public static string GetConnectionStatus()
    {
      // Builds three sections, each preceded by an empty line and a header: active sessions,
      // standby sessions, then the keys of all registered accesses.
      IList<string> lines = new List<string>();

      lines.Add(Environment.NewLine);
      lines.Add(Messages.ar.H() + Environment.NewLine);

      // FormatSession already ends each entry with a newline and FormatSessions appends another,
      // so each session entry is followed by a blank line.
      foreach (string line in FormatSessions(channels.ListActiveSessions()))
      {
        lines.Add(line);
      }

      lines.Add(Environment.NewLine);
      lines.Add(Messages.ar.h() + Environment.NewLine);

      foreach (string line in FormatSessions(channels.ListStandbySessions()))
      {
        lines.Add(line);
      }

      lines.Add(Environment.NewLine);
      lines.Add(Messages.ar.I() + Environment.NewLine);

      foreach (Guid key in accesses.Keys)
      {
        lines.Add(key.ToString() + Environment.NewLine);
      }

      return string.Concat(lines);
    }

    #endregion

    #region Forced test for destroying productions

    /// <summary>
    /// Disconnect all
    /// </summary>
    public static void ForcedAllDisconnection()
    {
      DiagnosticLog.Write(Messages.ar.i());

      // Every registered access is stopped first; the loop only reads accesses, so clearing it
      // afterwards is needed to empty the registry.
      foreach (KeyValuePair<Guid, ChannelBinding> entry in accesses)
      {
        IDeviceAccess access = entry.Value.GetDeviceAccess() as IDeviceAccess;
        if (access != null)
        {
          DiagnosticLog.Write(string.Format(Messages.ar.J(), access.Key));

          access.StopSession();
        }
      }

      accesses.Clear();
      // The main connection is dropped with the registry, so GetMainDeviceAccess returns null
      // afterwards.
      mainAccess = null;

      #region remove all production from channels

      // The active list is copied with ToList so that removing sessions from the pool inside the
      // loop does not disturb the sequence being walked.
      List<ChannelSession> activeSessions = channels.ListActiveSessions().ToList();
      for (int index = activeSessions.Count - 1; index >= 0; index--)
      {
        ChannelSession session = activeSessions[index];

        DiagnosticLog.Write(string.Format(Messages.ar.j(), index, FormatSession(session)));

        if (CloseSession(session))
        {
          DiagnosticLog.Write(Messages.ar.K() + FormatSession(session));
        }
        else
        {
          DiagnosticLog.Write(Messages.ar.k() + FormatSession(session));
        }

        // The session leaves the active list even when Disconnect reported failure; the failure is
        // only logged.
        channels.RemoveActiveSession(session);
      }

      #endregion

      #region remove all useless production

      // Standby sessions are read by index from the last one down to zero, and each one is removed
      // right after it is read.
      for (int index = channels.CountStandbySessions() - 1; index >= 0; index--)
      {
        ChannelSession session = channels.GetStandbySession(index);

        DiagnosticLog.Write(string.Format(Messages.ar.L(), index, FormatSession(session)));

        if (CloseSession(session))
        {
          DiagnosticLog.Write(Messages.ar.l() + FormatSession(session));
        }
        else
        {
          DiagnosticLog.Write(Messages.ar.M() + FormatSession(session));
        }

        channels.RemoveStandbySession(session);
      }

      #endregion
    }
    #endregion

    #region Force open communication

    /// <summary>
    /// Force open the communication no considering on whether the target communiation has been in used
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static Guid ForceOpen(IDeviceProp deviceProp, ChannelShutDownEventHandler callback)
    {
      DiagnosticLog.Write(Messages.ar.m() + FormatDevice(deviceProp));

      // Forced acquisition moves an existing standby channel into the active list, keeps an
      // already active one where it is, and adds a newly opened one straight to the active list.
      ChannelSession session = AcquireSession(deviceProp, true);

      if (session != null)
      {
        DiagnosticLog.Write(Messages.ar.N() + FormatDevice(deviceProp));
        DiagnosticLog.Write(string.Format(Messages.ar.n(), session.GetSessionId()));

        // Each call adds the callback to the session, also when an existing channel is reused.
        session.AddShutDownHandler(callback);

        // The returned id is the session id that ReleaseForceOpen looks up, not an access Key.
        return session.GetSessionId();
      }

      DiagnosticLog.Write(Messages.ar.O() + FormatDevice(deviceProp));

      // Guid.Empty signals that no channel could be found or opened.
      return Guid.Empty;
    }

    /// <summary>
    /// Release the forced communication
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool ReleaseForceOpen(Guid key)
    {
      DiagnosticLog.Write(string.Format(Messages.ar.o(), key));

      // Searches the active list first and then the standby list for a session whose id equals the
      // key.
      ChannelSession session = FindSession(key);

      if (session == null)
      {
        DiagnosticLog.Write(string.Format(Messages.ar.P(), key));
        return false;
      }

      DiagnosticLog.Write(Messages.ar.p() + FormatSession(session));

      // Returns false when the session is not in the active list, since only forced (active)
      // channels are released here.
      if (ReleaseForcedSession(session))
      {
        DiagnosticLog.Write(Messages.ar.Q() + FormatSession(session));
        return true;
      }

      DiagnosticLog.Write(Messages.ar.q() + FormatSession(session));
      return false;
    }

    #endregion

    #region Destory open communication

    /// <summary>
    /// Destory the communication with given key of communication
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public static bool Remove(Guid guid)
    {
      DiagnosticLog.Write(string.Format(Messages.ar.R(), guid));

      // Only keys in accesses are accepted; forced-session ids from ForceOpen are not found here
      // and give false.
      ChannelBinding binding = FindBinding(guid);

      if (binding != null)
      {
        DiagnosticLog.Write(string.Format(Messages.ar.r(), guid));
        DiagnosticLog.Write(string.Format(Messages.ar.S(), guid));

        // Unregistering before ReleaseSession matters: otherwise the binding being removed would
        // still count as a user of the client and the channel would never be closed.
        Unregister(guid);

        IDeviceAccess access = binding.GetDeviceAccess() as IDeviceAccess;
        if (access != null)
        {
          DiagnosticLog.Write(string.Format(Messages.ar.s(), guid));
          access.StopSession();
        }

        DiagnosticLog.Write(string.Format(Messages.ar.T(), guid));
        // True is returned once the binding is removed, whether or not the channel itself was
        // closed.
        ReleaseSession(binding.GetSession());

        return true;
      }

      DiagnosticLog.Write(string.Format(Messages.ar.t(), guid));
      return false;
    }

    #endregion

    #endregion

    #region private function

    #region communications

    /// <summary>
    /// Create TCP communication
    /// </summary>
    /// <param name="ip"></param>
    /// <returns></returns>
    private static IClient CreateTcpClient(string ip)
    {
      return new TCPClient(ip);
    }

    private static IClient CreateModbusClient(string ip)
    {
      return new ModbusClient(ip);
    }

    private static IClient CreateEtherCATClient(string interfaceName)
    {
      return new EtherCATClient(interfaceName);
    }

    /// <summary>
    /// Create Simulator communication
    /// </summary>
    /// <param name="idn"></param>
    /// <returns></returns>
    private static IClient CreateSimulatorClient(string idn)
    {
      return new SimulatorClient(idn);
    }

    /// <summary>
    /// The parameters arrive as baud rate then port but are handed to RSClient as port then baud
    /// rate.
    /// </summary>
    private static IClient CreateRSClient(string baudRate, string comPort)
    {
      return new RSClient(comPort, baudRate);
    }

    private static IClient CreateUSBClient(string comPort)
    {
      return new USBClient(comPort);
    }

    private static IClient CreateIEEEClient(string resource)
    {
      return new IEEEClient(resource);
    }

    /// <summary>
    /// Close the connection of the given communication
    /// </summary>
    /// <returns></returns>
    private static bool CloseClient(IClient client)
    {
      return client.CloseConnection();
    }

    private static bool OpenClient(IClient client)
    {
      return client.GetConnection();
    }

    /// <summary>
    /// Put the communication into system for usage
    /// </summary>
    /// <param name="binding"></param>
    /// <param name="isMainConnection"></param>
    private static void Register(ChannelBinding binding, bool isMainConnection)
    {
      // The access Key is the dictionary key; Dictionary.Add throws if that key is already
      // registered.
      accesses.Add(binding.GetDeviceAccess().Key, binding);

      if (isMainConnection)
      {
        // A later main registration replaces the previous main binding without removing it from
        // accesses.
        mainAccess = binding;
      }
    }

    /// <summary>
    /// Retreive communication instance with given key from container
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    private static ChannelBinding FindBinding(Guid guid)
    {
      // Unknown keys give null rather than an exception.
      if (accesses.ContainsKey(guid))
      {
        return accesses[guid];
      }

      return null;
    }

    #endregion

    /// <summary>
    /// Create a new channel for the given device properties
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <returns></returns>
    private static ChannelSession CreateSession(IDeviceProp deviceProp)
    {
      IClient client = null;

      try
      {
        // The interface field picks the client kind, but the properties must also be of the
        // matching class; otherwise client stays null and no session is created.
        switch (deviceProp.Interface)
        {
          case EInterface.LAN:
            {
              LANDevice lanDevice = deviceProp as LANDevice;
              if (lanDevice != null)
              {
                client = CreateTcpClient(lanDevice.IP);
              }

              break;
            }
          case EInterface.USB:
            {
              USBDevice usbDevice = deviceProp as USBDevice;
              if (usbDevice != null)
              {
                client = CreateUSBClient(usbDevice.COMPort);
              }

              break;
            }
          case EInterface.RS:
            {
              RSDevice rsDevice = deviceProp as RSDevice;
              if (rsDevice != null)
              {
                string comPort = rsDevice.COMPort;
                // The baud rate enum is passed as its numeric underlying value turned into text.
                client = CreateRSClient(((int)rsDevice.BaudRate).ToString(), comPort);
              }

              break;
            }
          case EInterface.GPIB:
            {
              IEEEDevice ieeeDevice = deviceProp as IEEEDevice;
              if (ieeeDevice != null)
              {
                client = CreateIEEEClient(ieeeDevice.Resource);
              }

              break;
            }
          case EInterface.Modbus:
            {
              ModbusDevice modbusDevice = deviceProp as ModbusDevice;
              if (modbusDevice != null)
              {
                client = CreateModbusClient(modbusDevice.IP);
              }

              break;
            }
          case EInterface.EtherCAT:
            {
              EtherCATDevice etherCATDevice = deviceProp as EtherCATDevice;
              if (etherCATDevice != null)
              {
                client = CreateEtherCATClient(etherCATDevice.EtherCATInterface);
              }

              break;
            }
          case EInterface.Simulator:
            {
              SimulatorDevice simulatorDevice = deviceProp as SimulatorDevice;
              if (simulatorDevice != null)
              {
                client = CreateSimulatorClient(simulatorDevice.IDN);
              }

              break;
            }
          // Interfaces not listed leave client null, which leads to a null session below.
          default:
            break;
        }
      }
      catch (Exception)
      {
        // Any exception from building a client is swallowed and treated like an unsupported
        // device, so callers only see a null session.
        client = null;
      }

      if (client == null)
      {
        return null;
      }

      // The client is created but not yet connected; AcquireSession opens it before adding the
      // session to the pool.
      return new ChannelSession(client);
    }

    /// <summary>
    /// Remove unusing channel instance
    /// </summary>
    /// <param name="session"></param>
    private static void ReleaseSession(ChannelSession session)
    {
      // Closes the channel only when it sits in standby and no registered binding shares its
      // client, so forced (active) channels and shared channels survive.
      if (channels.ContainsStandbySession(session) && !accesses.Any(entry => IsSameClient(entry.Value.GetSession().GetClient(), session.GetClient())))
      {
        channels.RemoveStandbySession(session);
        CloseSession(session);
      }
    }

    /// <summary>
    /// Release access
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    private static bool CloseSession(ChannelSession session)
    {
      // Returns the Disconnect result, which callers use only for logging or as their own result.
      return session.Disconnect();
    }

    /// <summary>
    /// Remove the construction from container
    /// </summary>
    /// <param name="guid"></param>
    private static void Unregister(Guid guid)
    {
      // Removing an unknown key is a no-op.
      if (accesses.ContainsKey(guid))
      {
        accesses.Remove(guid);
      }

      // The main reference is cleared only if its access Key equals the removed key.
      if (mainAccess != null)
      {
        IDeviceAccess access = mainAccess.GetDeviceAccess() as IDeviceAccess;
        if (access != null && access.Key == guid)
        {
          mainAccess = null;
        }
      }
    }

    /// <summary>
    /// Release a forced channel: keep it for usage when an access still uses it, otherwise close it
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    private static bool ReleaseForcedSession(ChannelSession session)
    {
      // Only a channel in the active list is released; anything else yields false.
      if (channels.ContainsActiveSession(session))
      {
        channels.RemoveActiveSession(session);

        // When registered accesses still share the client, the channel moves to standby instead of
        // closing, so those accesses keep working.
        if (accesses.Any(entry => IsSameClient(entry.Value.GetSession().GetClient(), session.GetClient())))
        {
          // If the session was somehow already in standby as well, nothing is added and the method
          // falls through to false.
          if (!channels.ContainsStandbySession(session))
          {
            channels.AddStandbySession(session);
            return true;
          }
        }
        else
        {
          // With no access left on the client, the result of Disconnect is returned.
          return CloseSession(session);
        }
      }

      return false;
    }

    /// <summary>
    /// Check whether the given communication is the same as the given target one
    /// </summary>
    /// <param name="comm"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    private static bool IsSameClient(IClient comm, IClient target)
    {
      // Compares the two client references, so two separate clients for the same target are
      // different.
      return comm == target;
    }

    /// <summary>
    /// Check whether the given communication equal to the target deviceProp
    /// </summary>
    /// <param name="session"></param>
    /// <param name="deviceProp"></param>
    /// <returns></returns>
    private static bool Matches(ChannelSession session, IDeviceProp deviceProp)
    {
      // A match needs both the client class and the device class to correspond, then compares the
      // target field; an RS match uses the port only, so a different baud rate still reuses the
      // existing channel.
      IClient client = session.GetClient();

      if (client is TCPClient tcpClient && deviceProp is LANDevice lanDevice)
      {
        return tcpClient.IP == lanDevice.IP;
      }

      if (client is RSClient rsClient && deviceProp is RSDevice rsDevice)
      {
        return rsClient.COMPort == rsDevice.COMPort;
      }

      if (client is USBClient usbClient && deviceProp is USBDevice usbDevice)
      {
        return usbClient.COMPort == usbDevice.COMPort;
      }

      if (client is ModbusClient modbusClient && deviceProp is ModbusDevice modbusDevice)
      {
        return modbusClient.IP == modbusDevice.IP;
      }

      if (client is IEEEClient ieeeClient && deviceProp is IEEEDevice ieeeDevice)
      {
        return ieeeClient.Resource == ieeeDevice.Resource;
      }

      if (client is EtherCATClient etherCATClient && deviceProp is EtherCATDevice etherCATDevice)
      {
        return etherCATClient.InterfaceName == etherCATDevice.EtherCATInterface;
      }

      if (client is SimulatorClient simulatorClient && deviceProp is SimulatorDevice simulatorDevice)
      {
        return simulatorClient.IDN == simulatorDevice.IDN;
      }

      // Mismatched kinds, for example a TCP client against a USB device, never match.
      return false;
    }

    /// <summary>
    /// Search the adapted communication related to the given target device properties
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <returns></returns>
    private static ChannelSession FindSession(IDeviceProp deviceProp)
    {
      // Active sessions are searched before standby ones and the first match wins; the active list
      // is copied into a new list before being joined with the standby list.
      foreach (ChannelSession session in new List<ChannelSession>(channels.ListActiveSessions()).Concat(channels.ListStandbySessions()))
      {
        if (Matches(session, deviceProp))
        {
          return session;
        }
      }

      return null;
    }

    /// <summary>
    /// Search the adapted communication related to the given key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private static ChannelSession FindSession(Guid key)
    {
      // Same order as the device search: active first, then standby, first equal session id wins.
      foreach (ChannelSession session in new List<ChannelSession>(channels.ListActiveSessions()).Concat(channels.ListStandbySessions()))
      {
        if (session.GetSessionId() == key)
        {
          return session;
        }
      }

      return null;
    }

    /// <summary>
    /// Get an existing channel for the device or open a new one
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <param name="forced"></param>
    /// <returns></returns>
    private static ChannelSession AcquireSession(IDeviceProp deviceProp, bool forced = false)
    {
      ChannelSession session = FindSession(deviceProp);

      if (session != null)
      {
        DiagnosticLog.Write(Messages.ar.U() + FormatDevice(deviceProp));

        // Without forced, a found channel is returned wherever it is in the pool and is not moved.
        if (forced)
        {
          DiagnosticLog.Write(Messages.ar.u());

          // A found channel that is already active stays in the active list unchanged.
          if (channels.ContainsStandbySession(session))
          {
            channels.RemoveStandbySession(session);

            if (!channels.ContainsActiveSession(session))
            {
              channels.AddActiveSession(session);
            }
          }
        }
      }
      else
      {
        DiagnosticLog.Write(Messages.ar.V() + FormatDevice(deviceProp));
        DiagnosticLog.Write(Messages.ar.v() + FormatDevice(deviceProp));

        session = CreateSession(deviceProp);

        if (session == null)
        {
          DiagnosticLog.Write(Messages.ar.W() + FormatDevice(deviceProp));

          return null;
        }

        DiagnosticLog.Write(Messages.ar.w() + FormatDevice(deviceProp));
        DiagnosticLog.Write(Messages.ar.X() + FormatSession(session));

        // Only a client whose connection opened is added to the pool; a failed open returns null
        // and nothing is pooled.
        if (OpenClient(session.GetClient()))
        {
          DiagnosticLog.Write(Messages.ar.x() + FormatSession(session));

          // Forced channels go to the active list, normal ones to standby, which decides how
          // ReleaseSession and ReleaseForcedSession treat them later.
          if (forced)
          {
            DiagnosticLog.Write(Messages.ar.Y());
            channels.AddActiveSession(session);
          }
          else
          {
            DiagnosticLog.Write(Messages.ar.y());
            channels.AddStandbySession(session);
          }
        }
        else
        {
          DiagnosticLog.Write(Messages.ar.Z() + FormatSession(session));
          session = null;
        }
      }

      return session;
    }

    /// <summary>
    /// Creat new access with the given communication and the kind of business logic is determinated by the kind of client.
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    private static ChannelBinding CreateBaseBinding(ChannelSession session)
    {
      IBaseDeviceAccess access;

      // The RS check comes first, so a client that implements both interfaces gets an RSAccess.
      if (session.GetClient() is IRSClient)
      {
        access = new RSAccess(session.GetClient());
      }
      else if (session.GetClient() is IEtherCATClient)
      {
        access = new EtherCATAccess(session.GetClient());
      }
      else
      {
        // Any other client type, including TCP, USB, GPIB, Modbus and simulator, gets a plain
        // BaseAccess.
        access = new BaseAccess(session.GetClient());
      }

      return new ChannelBinding(session, access);
    }

    /// <summary>
    /// Create new power supply access for the given communication
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <param name="session"></param>
    /// <returns></returns>
    private static ChannelBinding CreatePowerSupplyBinding(IDeviceProp deviceProp, ChannelSession session)
    {
      // The power-supply access takes the device language and interface from the properties, plus
      // the shared client and the session's messages engine.
      IBaseDeviceAccess access = new PowerSupplyAccess(deviceProp.Language, deviceProp.Interface, session.GetClient(), session.GetMessagesEngine());
      return new ChannelBinding(session, access);
    }

    /// <summary>
    /// Format channel info to code string
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    private static string FormatSession(ChannelSession session)
    {
      var text = string.Empty;

      #region build value

      // Every entry starts with the same prefix; a client type not listed below ends up with only
      // the prefix and the trailing newline.
      text += Messages.ar.z();

      if (session.GetClient() is TCPClient tcpClient)
      {
        // Each known client adds its key and then its target; RS entries also add the baud rate
        // read from the client.
        text = $"{text}{Messages.ar.aA()}{tcpClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.aB()}{tcpClient.IP}";
      }
      else if (session.GetClient() is USBClient usbClient)
      {
        text = $"{text}{Messages.ar.aA()}{usbClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{usbClient.COMPort}";
      }
      else if (session.GetClient() is RSClient rsClient)
      {
        text = $"{text}{Messages.ar.aA()}{rsClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{rsClient.COMPort}";
        text = $"{text}{Messages.ar.aC()}{rsClient.GetBaudRate().ToString()}";
      }
      else if (session.GetClient() is IEEEClient ieeeClient)
      {
        text = $"{text}{Messages.ar.aA()}{ieeeClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{ieeeClient.Resource}";
      }
      else if (session.GetClient() is ModbusClient modbusClient)
      {
        text = $"{text}{Messages.ar.aA()}{modbusClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{modbusClient.IP}";
      }
      else if (session.GetClient() is EtherCATClient etherCATClient)
      {
        text = $"{text}{Messages.ar.aA()}{etherCATClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{etherCATClient.InterfaceName}";
      }
      else if (session.GetClient() is SimulatorClient simulatorClient)
      {
        text = $"{text}{Messages.ar.aA()}{simulatorClient.ClientKey}{Messages.ar.aa()}";
        text = $"{text}{Messages.ar.ab()}{simulatorClient.IDN}";
      }

      #endregion

      // The trailing newline is why FormatSessions output has a blank line after each entry.
      text += Environment.NewLine;

      return text;
    }

    /// <summary>
    /// Format device properties to code string
    /// </summary>
    /// <param name="deviceProp"></param>
    /// <returns></returns>
    private static string FormatDevice(IDeviceProp deviceProp)
    {
      var text = string.Empty;

      #region build value

      text += Messages.ar.z();

      // Unlike FormatSession, no newline is appended, since the text is concatenated into log
      // lines.
      if (deviceProp is LANDevice lanDevice)
      {
        // LAN devices use a different label from the other device kinds, which share one label for
        // their target field.
        text = $"{text}{Messages.ar.ac()}{lanDevice.IP}";
      }
      else if (deviceProp is USBDevice usbDevice)
      {
        text = $"{text}{Messages.ar.aD()}{usbDevice.COMPort}";
      }
      else if (deviceProp is RSDevice rsDevice)
      {
        text = $"{text}{Messages.ar.aD()}{rsDevice.COMPort}";
        text = $"{text}{Messages.ar.aC()}{rsDevice.BaudRate.ToString()}";
      }
      else if (deviceProp is IEEEDevice ieeeDevice)
      {
        text = $"{text}{Messages.ar.aD()}{ieeeDevice.Resource}";
      }
      else if (deviceProp is ModbusDevice modbusDevice)
      {
        text = $"{text}{Messages.ar.aD()}{modbusDevice.IP}";
      }
      else if (deviceProp is EtherCATDevice etherCATDevice)
      {
        text = $"{text}{Messages.ar.aD()}{etherCATDevice.EtherCATInterface}";
      }
      else if (deviceProp is SimulatorDevice simulatorDevice)
      {
        text = $"{text}{Messages.ar.aD()}{simulatorDevice.IDN}";
      }

      #endregion

      return text;
    }

    /// <summary>
    /// Format the given collection to information string
    /// </summary>
    /// <param name="collection"></param>
    /// <returns></returns>
    private static IEnumerable<string> FormatSessions(IEnumerable<ChannelSession> collection)
    {
      IList<string> lines = new List<string>();

      // Builds the whole list eagerly, so later changes to the pool do not affect the returned
      // lines.
      foreach (ChannelSession session in collection)
      {
        var line = FormatSession(session);
        lines.Add(line + Environment.NewLine);
      }

      return lines;
    }
    #endregion
  }

}
