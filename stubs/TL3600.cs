// Plain stand-in for the TL3600 card terminal, a billing service; not the real thing. It declines
// every payment: nothing in the program, its settings or its start can make it approve. Only a
// test's own TestApproval can.
using System;
using System.Threading;

namespace BraneVia
{
    public class TL3600
    {
        public class TL3600EventArgs : EventArgs
        {
            public bool Approved;
            public string Message;
        }

        // 단말기 응답 (background thread)
        public event EventHandler TL3600Event;

        // Null by default; only a test sets it. When set, its answer decides Approved.
        public static Func<double, bool> TestApproval;

        private string portName;

        public TL3600(string portName)
        {
            this.portName = portName;
        }

        // 결제 요청. The answer comes through TL3600Event; false when there is no port to send to.
        public bool RequestPayment(double amount)
        {
            if (string.IsNullOrEmpty(portName))
            {
                return false;
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                Func<double, bool> approval = TestApproval;

                TL3600EventArgs args = new TL3600EventArgs();
                args.Approved = (approval != null) && approval(amount);
                args.Message = args.Approved ? "승인 완료" : "승인 거절";

                EventHandler handler = TL3600Event;
                if (handler != null)
                {
                    handler(this, args);
                }
            });
            return true;
        }

        // 결제 대기 상태로 초기화
        public bool RequestWaitForPayment()
        {
            return true;
        }

        public void CloseSerial()
        {
        }
    }
}
