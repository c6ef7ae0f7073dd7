/*
 * Serves a fixed-size bank of 16-bit holding registers over Modbus TCP on the loopback address,
 * giving client tests a real peer. The constructor reserves a port, starts a TcpServer on it and
 * hooks OnData. Each received frame goes through OnData, which passes the request to Answer and
 * wraps the returned PDU in a reply header. Answer reads or writes Registers under a lock, and
 * tests can inspect the same array directly; Dispose shuts the TcpServer down.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Networking;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Test helper: a small Modbus TCP server on 127.0.0.1 (port picked at run time unless the caller fixes it) with a bank
    /// of holding registers, carried by 010's TcpServer. It answers functions 3, 6 and 16, and
    /// replies with exception 2 for addresses outside the bank, 1 for other functions.
    /// </summary>
    internal sealed class ModbusTestServer : IDisposable
    {
        public readonly ushort[] Registers;
        private readonly TcpServer server;

        public ModbusTestServer(int registerCount, int port = 0)
        {
            Registers = new ushort[registerCount];
            // With port 0 the OS picks a free port, and this listener only exists to learn which
            // one. It is stopped again so that TcpServer can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, port);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new TcpServer(IPAddress.Loopback, Port);
            server.DataReceived += OnData;
        }

        public int Port { get; }

        private void OnData(object state)
        {
            var packet = (ReceivedData)state;
            byte[] request = packet.Data;
            byte[] pdu = Answer(request);
            var reply = new byte[7 + pdu.Length];
            Buffer.BlockCopy(request, 0, reply, 0, 4);
            // The length field counts the unit id plus the PDU, so a 3-register read with an
            // 8-byte PDU puts 9 here and sends a 15-byte reply.
            reply[4] = (byte)((pdu.Length + 1) >> 8);
            reply[5] = (byte)(pdu.Length + 1);
            reply[6] = request[6];
            Buffer.BlockCopy(pdu, 0, reply, 7, pdu.Length);
            packet.Stream.Write(reply, 0, reply.Length);
        }

        private byte[] Answer(byte[] request)
        {
            byte function = request[7];
            // Both fields are big-endian. The second is the quantity for functions 3 and 16, and
            // the value to store for function 6.
            int address = (request[8] << 8) | request[9];
            int word = (request[10] << 8) | request[11];
            lock (Registers)
            {
                switch (function)
                {
                    case 3:
                        // Exception replies set the high bit of the function code, so 3 becomes
                        // 0x83 and 16 becomes 0x90. Code 2 means the range runs past the bank; for
                        // example, start 15 plus 10 registers exceeds a bank of 20.
                        if (address + word > Registers.Length)
                        {
                            return new byte[] { 0x83, 2 };
                        }
                        var read = new byte[2 + word * 2];
                        read[0] = 3;
                        read[1] = (byte)(word * 2);
                        for (int i = 0; i < word; i++)
                        {
                            read[2 + i * 2] = (byte)(Registers[address + i] >> 8);
                            read[3 + i * 2] = (byte)Registers[address + i];
                        }
                        return read;
                    case 6:
                        if (address >= Registers.Length)
                        {
                            return new byte[] { 0x86, 2 };
                        }
                        Registers[address] = (ushort)word;
                        return new[] { request[7], request[8], request[9], request[10], request[11] };
                    case 16:
                        if (address + word > Registers.Length)
                        {
                            return new byte[] { 0x90, 2 };
                        }
                        for (int i = 0; i < word; i++)
                        {
                            // Register values start at byte 13, after the byte-count field at byte
                            // 12.
                            Registers[address + i] = (ushort)((request[13 + i * 2] << 8) | request[14 + i * 2]);
                        }
                        return new[] { request[7], request[8], request[9], request[10], request[11] };
                    default:
                        return new byte[] { (byte)(function | 0x80), 1 };
                }
            }
        }

        public void Dispose()
        {
            server.Shutdown();
        }
    }
}
