// Replacement for the Brad_Serial library's CSerial (no registry serves it); not the real thing.
// A plain System.IO.Ports.SerialPort with the calls OnePlus makes.
using System;
using System.IO.Ports;
using System.Threading;

namespace Brad_Serial
{
    public delegate void DataRecevieDelegate(object sender, EventArgs e);

    public class CSerial
    {
        private SerialPort port;
        private DataRecevieDelegate receive;
        private volatile bool bRunning;

        // 포트 열기. A port that cannot be opened answers false.
        public bool Open(string portName, int baudRate, DataRecevieDelegate dataReceive)
        {
            if (string.IsNullOrEmpty(portName))
            {
                return false;
            }

            try
            {
                port = new SerialPort(portName, baudRate);
                port.Open();
            }
            catch (Exception)
            {
                port = null;
                return false;
            }

            receive = dataReceive;
            bRunning = true;

            // Mono never raises SerialPort.DataReceived, so a background thread watches
            // BytesToRead and hands the port to the delegate while bytes are waiting.
            Thread thread = new Thread(ReadLoop);
            thread.IsBackground = true;
            thread.Start();

            return true;
        }

        public bool SerialWrite(byte[] data)
        {
            if (port == null || !port.IsOpen)
            {
                return false;
            }

            try
            {
                port.Write(data, 0, data.Length);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // 포트 닫기
        public void Close()
        {
            bRunning = false;
            if (port != null)
            {
                port.Close();
            }
        }

        private void ReadLoop()
        {
            while (bRunning)
            {
                int nLength;
                try
                {
                    nLength = port.BytesToRead;
                }
                catch (Exception)
                {
                    // closed under us
                    return;
                }

                if (nLength > 0)
                {
                    receive(port, EventArgs.Empty);
                }
                else
                {
                    Thread.Sleep(20);
                }
            }
        }
    }
}
