/*
 * Wraps one System.IO.Ports.SerialPort so callers can open a serial link, set or read its baud
 * rate, move raw byte blocks in either direction and close it. The port is built once by a
 * constructor and held in a readonly field, so every later call acts on that same port. Open must
 * come before Read or Write, and Close also disposes the port.
 */
using System;
using System.IO.Ports;

namespace VirtualControlPanel.Communications.Serial
{
    public class Serial
    {
        private readonly SerialPort Port;

        public Serial() { }

        /// <summary>
        /// BaudRate keeps the SerialPort default here; both timeouts are in milliseconds, as
        /// SerialPort expects.
        /// </summary>
        public Serial(string PortName, int ReadTimeout, int WriteTimeout)
        {
            Port = new SerialPort
            {
                PortName = PortName,
                ReadTimeout = ReadTimeout,
                WriteTimeout = WriteTimeout
            };
        }

        public Serial(string PortName, int BaudRate, int ReadTimeout, int WriteTimeout)
        {
            Port = new SerialPort
            {
                PortName = PortName,
                BaudRate = BaudRate,
                ReadTimeout = ReadTimeout,
                WriteTimeout = WriteTimeout
            };
        }

        public void Open()
        {
            try
            {
                Port.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void SetBaudRate(Int32 BaudRate)
        {
            try
            {
                Port.BaudRate = BaudRate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Int32 GetBaudRate()
        {
            try
            {
                return Port.BaudRate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Boolean IsOpen()
        {
            try
            {
                return Port.IsOpen;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns how many bytes were actually copied into buffer starting at offset, which can be
        /// fewer than count; a wait longer than ReadTimeout throws TimeoutException.
        /// </summary>
        public Int32 Read(Byte[] buffer, Int32 offset, Int32 count)
        {
            try
            {
                return Port.Read(buffer, offset, count);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            try
            {
                Port.Write(buffer, offset, count);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Close()
        {
            try
            {
                // Dispose follows Close, and the field is readonly, so talking to the port again
                // needs a new Serial instance.
                Port.Close();
                Port.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gives the number of received bytes waiting in the input buffer, which lets a caller size
        /// a Read.
        /// </summary>
        public Int32 BytesToRead()
        {
            try
            {
                return Port.BytesToRead;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
