using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using VirtualControlPanel.Communications.Modbus.Exceptions;

namespace VirtualControlPanel.Communications.Modbus
{
    /// <summary>
    /// Modbus TCP client: each request goes out with an MBAP header (transaction id, protocol 0,
    /// length, unit id) and waits for the matching reply. Registers are 16-bit; a 32-bit value
    /// takes two registers, low word first.
    /// </summary>
    public class ModbusClientLowLevel
    {
        private const byte UnitIdentifier = 1;
        private const byte ReadHoldingRegistersCode = 0x03;
        private const byte WriteSingleRegisterCode = 0x06;
        private const byte WriteMultipleRegistersCode = 0x10;
        private const int HeaderLength = 7;

        private readonly string ipAddress;
        private readonly int port;
        private readonly object sync = new object();
        private TcpClient client;
        private NetworkStream stream;
        private ushort transactionId;

        public ModbusClientLowLevel(string ipAddress, int port)
        {
            this.ipAddress = ipAddress;
            this.port = port;
        }

        /// <summary>
        /// Time in ms allowed for connecting and for each reply.
        /// </summary>
        public int ConnectionTimeout { get; set; } = 1000;

        public bool Connected => client != null && client.Connected;

        public void Connect()
        {
            Disconnect();
            var tcpClient = new TcpClient();
            try
            {
                Task connecting = tcpClient.ConnectAsync(ipAddress, port);
                if (!connecting.Wait(ConnectionTimeout))
                {
                    throw new TimeoutException("No connection to " + ipAddress + ":" + port + " within " + ConnectionTimeout + " ms");
                }
            }
            catch (AggregateException ex) when (ex.InnerException != null)
            {
                tcpClient.Close();
                throw ex.InnerException;
            }
            catch
            {
                tcpClient.Close();
                throw;
            }
            client = tcpClient;
            stream = tcpClient.GetStream();
            stream.ReadTimeout = ConnectionTimeout;
            stream.WriteTimeout = ConnectionTimeout;
        }

        public void Disconnect()
        {
            stream?.Close();
            client?.Close();
            stream = null;
            client = null;
        }

        /// <summary>
        /// True while the connection is open and the device has not closed it. Waits at most the
        /// given time (ms) for a sign of closing.
        /// </summary>
        public bool Available(int timeout)
        {
            Socket socket = client?.Client;
            if (socket == null || !socket.Connected)
            {
                return false;
            }
            // Readable with nothing to read means the other side closed the connection.
            return !(socket.Poll(timeout * 1000, SelectMode.SelectRead) && socket.Available == 0);
        }

        /// <summary>
        /// Reads quantity holding registers from startingAddress (function 3). Values come back
        /// signed, -32768 to 32767.
        /// </summary>
        public int[] ReadHoldingRegisters(int startingAddress, int quantity)
        {
            byte[] reply = Transact(new byte[]
            {
                ReadHoldingRegistersCode,
                (byte)(startingAddress >> 8), (byte)startingAddress,
                (byte)(quantity >> 8), (byte)quantity
            });
            int count = reply[1] / 2;
            var values = new int[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = (short)((reply[2 + i * 2] << 8) | reply[3 + i * 2]);
            }
            return values;
        }

        /// <summary>
        /// Writes one holding register (function 6).
        /// </summary>
        public void WriteSingleRegister(int startingAddress, int value)
        {
            Transact(new byte[]
            {
                WriteSingleRegisterCode,
                (byte)(startingAddress >> 8), (byte)startingAddress,
                (byte)(value >> 8), (byte)value
            });
        }

        /// <summary>
        /// Writes consecutive holding registers from startingAddress (function 16).
        /// </summary>
        public void WriteMultipleRegisters(int startingAddress, int[] values)
        {
            var request = new byte[6 + values.Length * 2];
            request[0] = WriteMultipleRegistersCode;
            request[1] = (byte)(startingAddress >> 8);
            request[2] = (byte)startingAddress;
            request[3] = (byte)(values.Length >> 8);
            request[4] = (byte)values.Length;
            request[5] = (byte)(values.Length * 2);
            for (int i = 0; i < values.Length; i++)
            {
                request[6 + i * 2] = (byte)(values[i] >> 8);
                request[7 + i * 2] = (byte)values[i];
            }
            Transact(request);
        }

        /// <summary>
        /// Sends one request and returns the reply's PDU (function code first). An exception reply
        /// from the device raises the matching exception.
        /// </summary>
        private byte[] Transact(byte[] pdu)
        {
            lock (sync)
            {
                if (stream == null)
                {
                    throw new InvalidOperationException("Modbus client is not connected");
                }
                ushort id = ++transactionId;
                var frame = new byte[HeaderLength + pdu.Length];
                frame[0] = (byte)(id >> 8);
                frame[1] = (byte)id;
                frame[4] = (byte)((pdu.Length + 1) >> 8);
                frame[5] = (byte)(pdu.Length + 1);
                frame[6] = UnitIdentifier;
                Buffer.BlockCopy(pdu, 0, frame, HeaderLength, pdu.Length);
                stream.Write(frame, 0, frame.Length);

                byte[] header = ReadExactly(HeaderLength);
                int length = (header[4] << 8) | header[5];
                if (((header[0] << 8) | header[1]) != id || header[2] != 0 || header[3] != 0 || length < 2)
                {
                    throw new IOException("Modbus reply does not match the request");
                }
                byte[] reply = ReadExactly(length - 1);
                if (reply[0] == (pdu[0] | 0x80))
                {
                    switch (reply[1])
                    {
                        case 1:
                            throw new FunctionCodeNotSupportedException();
                        case 2:
                            throw new StartingAddressInvalidException();
                        case 3:
                            throw new QuantityInvalidException();
                        default:
                            throw new IOException("Modbus exception " + reply[1]);
                    }
                }
                if (reply[0] != pdu[0])
                {
                    throw new IOException("Modbus reply has function code " + reply[0] + " for request " + pdu[0]);
                }
                return reply;
            }
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new IOException("Modbus connection closed by the device");
                }
                read += n;
            }
            return buffer;
        }

        #region Register conversions

        /// <summary>
        /// Two registers, low word first, to a 32-bit integer.
        /// </summary>
        public static int ConvertRegistersToInt(int[] registers)
        {
            return ((registers[1] & 0xFFFF) << 16) | (registers[0] & 0xFFFF);
        }

        /// <summary>
        /// A 32-bit integer to two registers (0 to 65535), low word first.
        /// </summary>
        public static int[] ConvertIntToRegisters(int value)
        {
            return new int[] { value & 0xFFFF, (value >> 16) & 0xFFFF };
        }

        /// <summary>
        /// Two registers, low word first, holding the bits of a 32-bit float.
        /// </summary>
        public static float ConvertRegistersToFloat(int[] registers)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(ConvertRegistersToInt(registers)), 0);
        }

        public static int[] ConvertFloatToRegisters(float value)
        {
            return ConvertIntToRegisters(BitConverter.ToInt32(BitConverter.GetBytes(value), 0));
        }

        /// <summary>
        /// count registers from offset to text, two characters a register, low byte first.
        /// </summary>
        public static string ConvertRegistersToString(int[] registers, int offset, int count)
        {
            var chars = new char[count * 2];
            for (int i = 0; i < count; i++)
            {
                int register = registers[offset + i];
                chars[i * 2] = (char)(register & 0xFF);
                chars[i * 2 + 1] = (char)((register >> 8) & 0xFF);
            }
            return new string(chars);
        }

        #endregion
    }
}
