/*
 * Drives a bill acceptor over a serial port at 9600 baud using five-byte frames: 0x24, three
 * payload bytes and a one-byte sum of those three. Most command methods clear a status flag, write
 * a frame built by MakePacket, then poll that flag for about a second. OneplusEventHandler is
 * handed to CSerial as the receive callback; it validates incoming frames and sets those flags. A
 * 'gb' reply raises OnePlusEvent with the bill amount. An 'ES' report of 0x0B makes the handler
 * call GetCashInfo itself, so accepted bills reach subscribers without any caller asking.
 */
using System;
using Brad_Serial;

namespace BraneVia
{
    public class OnePlus
    {
        /// <summary>
        /// Raised only for a valid 'gb' reply; the EventArgs passed is a OnePlusEventArgs, so
        /// subscribers cast it to read InputBill.
        /// </summary>
        public event EventHandler OnePlusEvent;

        public enum ERROR_CODE : ushort
        {
            ERROR_NO = 0x0000,
            ERROR_START = 0x0001,
            ERROR_SHUTTER = 0x0002,
            ERROR_END = 0x0003,
            ERROR_MOTOR = 0x0004,
            ERROR_STACK = 0x0005,
            ERROR_DETECT_STEAL = 0x0006,
            ERROR_SENSOR_OPTIC1 = 0x0007,
            ERROR_SENSOR_OPTIC2 = 0x0008,
            ERROR_SENSOR_OPTIC3 = 0x0009,
            ERROR_SENSOR_OPTIC4 = 0x000A,
            ERROR_SENSOR_OPTIC5 = 0x000B,
            ERROR_SENSOR_OPTIC6 = 0x000C,
            ERROR_SENSOR_OPTIC7 = 0x000D,
            ERROR_SENSOR_OPTIC8 = 0x000E,
        }

        /// <summary>
        /// Every frame sent or read is 0x24, three payload bytes and a checksum; MakePacket and the
        /// receive scan both depend on this length.
        /// </summary>
        private const int SEND_PACKET_LENGTH = 5;
        private const int READ_PACKET_LENGTH = 5;
        /// <summary>
        /// Polls sleep 100 ms each and stop after ten sleeps, so a command waits about one second
        /// at most for its reply.
        /// </summary>
        private const int CHECK_COUNT = 10;

        /// <summary>
        /// These flags are set true only by OneplusEventHandler and cleared by the command methods
        /// before each write. Connection_OK answers 'Hi?'; Result_OK is set by 'OK', 'gb' and 'ES'
        /// frames; Stack_OK is set by an 'ES' report of 0x0B.
        /// </summary>
        private bool Connection_OK { get; set; }
        private bool Result_OK { get; set; }
        private bool Stack_OK { get; set; }
        /// <summary>
        /// Holds the byte of the last 'ga' reply, or -1 from the moment GetActiveStatus starts a
        /// query.
        /// </summary>
        private int ActiveStatus { get; set; }
        /// <summary>
        /// Raw count byte of the last 'gb' reply; the amount sent to subscribers is this value
        /// times 1000.
        /// </summary>
        private int SortOfBill { get; set; }
        private bool bAutoMode { get; set; }
        private byte AutoMode { get; set; }

        private Brad_Serial.CSerial serial;
        private bool IsOpen;

        private string strReceivedData;

        /// <summary>
        /// The handler fills only InputBill; ErrorMessage stays null.
        /// </summary>
        public class OnePlusEventArgs : EventArgs
        {
            public double InputBill;
            public string ErrorMessage;
        }

        private void CommandFlag_Init()
        {
            Connection_OK = false;
            Result_OK = false;
            Stack_OK = false;
        }

        public OnePlus()
        {
            strReceivedData = "";

            bAutoMode = false;
            AutoMode = 0x00;

            // Flags are cleared before the port opens, so a reply that arrives at once is not
            // wiped out afterwards.
            CommandFlag_Init();

            serial = new CSerial();
            // The port name comes from AppConfig, and OneplusEventHandler is the receive callback,
            // so replies can arrive as soon as this returns.
            serial.Open(AppConfig.getPortOfCashDetector(), 9600, new DataRecevieDelegate(OneplusEventHandler));
        }

        // 동작상태 조회
        public int GetActiveStatus()
        {
            // 'GA?' gets a 'ga' reply that stores its byte in ActiveStatus without setting
            // Result_OK. The loop therefore runs until some other reply sets Result_OK or ten
            // sleeps pass. Whatever ActiveStatus then holds is returned, which is -1 if no 'ga'
            // came.
            byte[] packet = new byte[] { (byte)'G', (byte)'A', (byte)'?' };

            Result_OK = false;
            ActiveStatus = -1;

            if (serial.SerialWrite(MakePacket(packet)))
            {
                int nWaitCount = 0;
                while (Result_OK == false && nWaitCount++ < CHECK_COUNT)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            else
            {
                return -1;
            }

            return ActiveStatus;
        }

        // 금액 정보
        public bool GetCashInfo()
        {
            // The 'gb' reply is handled in OneplusEventHandler, which sets Result_OK and raises
            // OnePlusEvent; the value returned here is the flag as it stands when the write
            // returns.
            byte[] packet = new byte[] { (byte)'G', (byte)'B', (byte)'?' };
            Result_OK = false;

            serial.SerialWrite(MakePacket(packet));

            return Result_OK;
        }

        // 동작 설정 조회
        public void GetConfig()
        {

        }

        // 오류정보 조회
        public OnePlus.ERROR_CODE GetErrorCode()
        {
            return OnePlus.ERROR_CODE.ERROR_NO;
        }

        // 입력가능 설정
        public bool SetInputAvailable()
        {
            // Stack_OK is cleared here as well; only an 'ES' report of 0x0B sets it again.
            byte[] packet = new byte[] { (byte)'S', (byte)'A', 0x0D };
            Result_OK = false;
            Stack_OK = false;

            if (serial.SerialWrite(MakePacket(packet)))
            {
                int nWaitCount = 0;
                while (Result_OK == false && nWaitCount++ < CHECK_COUNT)
                {
                    System.Threading.Thread.Sleep(100);
                }
                // True if any 'OK', 'gb' or 'ES' frame came within about a second; any of them
                // counts, not only the answer to this command.
                return Result_OK;
            }
            else
            {
                return false;
            }
        }

        // 입력금지 설정
        public bool ForbidInputAvailable()
        {
            // Same handshake as SetInputAvailable with 0x0E as the third byte, but Stack_OK is
            // left as it is.
            byte[] packet = new byte[] { (byte)'S', (byte)'A', 0x0E };
            Result_OK = false;

            if (serial.SerialWrite(MakePacket(packet)))
            {
                int nWaitCount = 0;
                while (Result_OK == false && nWaitCount++ < CHECK_COUNT)
                {
                    System.Threading.Thread.Sleep(100);
                }
                return Result_OK;
            }
            else
            {
                return false;
            }
        }

        // 동작 설정
        public bool SetConfig()
        {
            byte SS = 0x00;
            SS |= (0x01 << 0);      // 지폐 취소 시 오류 상태 인식 안함
            SS |= (0x01 << 1);      // 지폐 착지 확인 사용
            SS |= (0x01 << 2);      // 절취선 사용
            SS |= (0x01 << 3);      // 접착소류 사용
            SS |= (0x01 << 4);      // 꺾임 사용
            SS |= (0x01 << 5);      // Auto clear memory 사용

            // With all six flags set, SS is 0x3F and the frame is 24 53 43 3F D5, since 0x53 +
            // 0x43 + 0x3F = 0xD5.
            byte[] packet = new byte[] { (byte)'S', (byte)'C', SS };
            Result_OK = false;

            if (serial.SerialWrite(MakePacket(packet)))
            {
                int nWaitCount = 0;
                while (Result_OK == false && nWaitCount++ < CHECK_COUNT)
                {
                    System.Threading.Thread.Sleep(100);
                }
                return Result_OK;
            }
            else
            {
                return false;
            }
        }

        // 투입(영수) 정보 초기화
        public bool ClearInput()
        {
            // 'SBR' clears the device's input record; it waits on Result_OK like the other
            // setters.
            byte[] packet = new byte[] { (byte)'S', (byte)'B', (byte)'R' };
            Result_OK = false;

            if (serial.SerialWrite(MakePacket(packet)))
            {
                int nWaitCount = 0;
                while (Result_OK == false && nWaitCount++ < CHECK_COUNT)
                {
                    System.Threading.Thread.Sleep(100);
                }
                return Result_OK;
            }
            else
            {
                return false;
            }
        }

        // 연결확인 명령
        public bool Connection()
        {
            byte[] packet = new byte[] { (byte)'H', (byte)'i', (byte)'?' };
            Connection_OK = false;

            // The write result is not checked; the wait runs either way, and only a 'me' reply
            // sets Connection_OK.
            serial.SerialWrite(MakePacket(packet));

            int nWaitCount = 0;
            while (Connection_OK == false && nWaitCount++ < CHECK_COUNT)
            {
                System.Threading.Thread.Sleep(100);
            }
            return Connection_OK;
        } 

        // 시리얼포트 종료
        public void CloseSerial()
        {
            if (serial != null)
            {
                serial.Close();
            }
        }


        //-----------
        // UTILITY
        //-----------
        private byte[] MakePacket(byte[] packet)
        {
            // Reads only packet[0..2]. Example: 'H','i','?' are 0x48 + 0x69 + 0x3F = 0xF0, giving
            // 24 48 69 3F F0. Sums past 0xFF wrap, because the cast keeps the low byte.
            byte[] outPacket = new byte[SEND_PACKET_LENGTH];

            outPacket[0] = 0x24;
            outPacket[1] = packet[0];
            outPacket[2] = packet[1];
            outPacket[3] = packet[2];
            outPacket[4] = (byte)(outPacket[1] + outPacket[2] + outPacket[3]);

            return outPacket;
        }

        /// <summary>
        /// Builds the same frame as MakePacket from three loose bytes; the handler uses it for
        /// follow-up queries, and it returns CSerial's write result.
        /// </summary>
        private bool SendPacket(byte a, byte b, byte c)
        {
            byte[] packet = new byte[SEND_PACKET_LENGTH - 2];
            packet[0] = a;
            packet[1] = b;
            packet[2] = c;

            byte[] outPacket = MakePacket(packet);
            if(serial.SerialWrite(outPacket))
            {
                return true;
            }
            
            return false;
        }

        private void OneplusEventHandler(object sender, EventArgs e)
        {
            System.IO.Ports.SerialPort port = (System.IO.Ports.SerialPort)sender;
            // With fewer than five bytes waiting, it sleeps 200 ms once and checks again. If still
            // short, it returns without reading, leaving the bytes in the port for the next call.
            int nLength = port.BytesToRead;
            if (nLength < READ_PACKET_LENGTH)
            {
                System.Threading.Thread.Sleep(200);
                nLength = port.BytesToRead;
                if (nLength < READ_PACKET_LENGTH)
                {
                    return;
                }
            }

            // Everything waiting is read at once, so the buffer may hold several frames; a partial
            // frame left at the end is dropped with the rest of this read.
            byte[] received = new byte[nLength];
            port.Read(received, 0, nLength);

            // A frame starts at a 0x24. A read may begin with stray bytes or hold several frames,
            // so every whole frame in it is checked in turn and the ones that pass are taken.
            for (int start = 0; start + READ_PACKET_LENGTH <= nLength; start++)
            {
                byte[] buffer = new byte[READ_PACKET_LENGTH];
                Array.Copy(received, start, buffer, 0, READ_PACKET_LENGTH);

                // checksum check
                if (buffer[0] == 0x24 && buffer[4] == (byte)(buffer[1] + buffer[2] + buffer[3]))
                {
                    // Reply codes are tested in order, so 'gb' is matched before the bare 'g'
                    // branch, which then only handles 'ga'.
                    if (buffer[1] == (byte)'m' && buffer[2] == (byte)'e')
                    {
                        // 연결확인
                        Connection_OK = true;
                    }
                    else if (buffer[1] == (byte)'g' && buffer[2] == (byte)'b')
                    {
                        // 단위관리
                        Result_OK = true;
                        SortOfBill = buffer[3];

                        // Example: a count byte of 5 gives 5000.
                        double Amount = SortOfBill * 1000;

                        OnePlusEventArgs args = new OnePlusEventArgs();
                        args.InputBill = Amount;
                        // Raised on the serial thread, to whoever is subscribed.
                        OnePlusEvent?.Invoke(this, args);
                    }
                    else if (buffer[1] == (byte)'g')
                    {
                        if (buffer[2] == (byte)'a')
                        {
                            // 동작상태
                            ActiveStatus = buffer[3];
                        }
                    }
                    else if (buffer[1] == (byte)'E' && buffer[2] == (byte)'S')
                    {
                        // 입력 지폐 스캐닝 상태 응답
                        byte[] packet = new byte[] { (byte)'e', (byte)'s', buffer[3] };
                        Result_OK = true;
                        // Each 'ES' report is acknowledged by echoing it back as 'es' with the
                        // same status byte.
                        serial.SerialWrite(MakePacket(packet));

                        if (buffer[3] == 0x0B)
                        {
                            // 스태커 수납
                            Stack_OK = true;
                            // GetCashInfo, run inside the handler, clears the Result_OK just set
                            // and sends 'GB?'. Its 'gb' reply, handled by a later call, sets the
                            // flag again and raises OnePlusEvent.
                            GetCashInfo();
                        }
                    }
                    else if (buffer[1] == (byte)'O' && buffer[2] == (byte)'K')
                    {
                        // 금액 수신
                        Result_OK = true;
                    }
                    else if (buffer[1] == (byte)'N' && buffer[2] == (byte)'G')
                    {
                        // NAG 명령
                        if (buffer[3] == (byte)'c')
                        {
                            // 의도하지않은 동작상태
                            SendPacket((byte)'G', (byte)'C', (byte)'?');
                        }
                        else
                        {
                            // 'NG' with any byte but 'c' makes the handler ask 'GA?' again, and
                            // the 'ga' reply updates ActiveStatus.
                            SendPacket((byte)'G', (byte)'A', (byte)'?');
                        }
                    }
                    // After a valid frame the loop jumps past it: this adds 4 and the loop's ++
                    // adds 1. With frames at 0 and 5, start goes 0, then 4, then 5.
                    start += READ_PACKET_LENGTH - 1;
                }
            }
        }

        private void ReceiveData(object sender, EventArgs e)
        {
        }
    }
}
