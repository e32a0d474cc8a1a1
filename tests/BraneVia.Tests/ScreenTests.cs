/*
 * Drives the kiosk's step screens as a customer would. Kiosk.Start runs the program, Tap sends a
 * press, release and click to a control found by field name, and Screen waits until the next child
 * window is visible. Each test opens one kiosk in a using block, so the window closes and its
 * background work ends before the next test starts. Payment hardware is replaced by
 * TL3600.TestApproval, or by handing bill events to OnePlus's handler from another thread. Modal
 * messages are answered by AnswerMessage while the tap that raised them waits, queued with
 * BeginInvoke.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BraneVia.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void StartShowsWelcomeAndTapsWalkToTheBackgroundScreen()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // Tapping the welcome picture starts a session at the orientation choice.
                kiosk.Tap(kiosk.Screen<frmWelcome>(), "pictureBox1");

                kiosk.Tap(kiosk.Screen<frmFrameXY>(), "picHorizontal");
                frmFrame frame = kiosk.Screen<frmFrame>();
                // The horizontal choice is stored as 'h' on the main window.
                Assert.Equal('h', kiosk.Main.chSubframeDirection);

                // Going back and choosing again shows the stored direction follows the latest
                // choice.
                kiosk.Tap(frame, "btnBack");
                kiosk.Tap(kiosk.Screen<frmFrameXY>(), "picVertical");
                frame = kiosk.Screen<frmFrame>();
                Assert.Equal('v', kiosk.Main.chSubframeDirection);

                // The second picture stands for the layout, which the assertion below expects to
                // be 6422.
                kiosk.Tap(frame, "picBackground2");
                kiosk.Tap(frame, "btnForward");
                kiosk.Screen<frmBackground>();
                Assert.Equal((int)frmMain.PHOTO_FRAMES.FRAME_6422, kiosk.Main.nSelectedFrame);

                // Each back tap returns one step, down to the welcome screen.
                kiosk.Tap(kiosk.Screen<frmBackground>(), "btnBack");
                kiosk.Tap(kiosk.Screen<frmFrame>(), "btnBack");
                kiosk.Tap(kiosk.Screen<frmFrameXY>(), "picBack");
                kiosk.Screen<frmWelcome>();
            }
        }

        [Fact]
        public void PrintCountPricesTheCopiesWithinOneToTen()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT_COUNT));
                frmPrintCount count = kiosk.Screen<frmPrintCount>();
                // The screen opens at one copy, priced at the 5000 unit price.
                Assert.Equal("5000", kiosk.Ui(() => Kiosk.Field<Label>(count, "lblTotalPrice").Text));

                // One is the lower limit, so minus leaves the count at 1.
                kiosk.Tap(count, "picMinus");
                Assert.Equal(1, kiosk.Main.nPrintCount);
                // Twelve taps from 1 would give 13. The count stops at 10.
                for (int i = 0; i < 12; i++)
                {
                    kiosk.Tap(count, "picPlus");
                }
                Assert.Equal(10, kiosk.Main.nPrintCount);
                // Ten copies: 5000 + 9 × 2000 = 23000.
                Assert.Equal(23000, kiosk.Main.dTotalPrice);
                // Eight taps from 10 give 2 copies: 5000 + 2000 = 7000.
                for (int i = 0; i < 8; i++)
                {
                    kiosk.Tap(count, "picMinus");
                }
                Assert.Equal("2", kiosk.Ui(() => Kiosk.Field<Label>(count, "lblPrintCount").Text));
                Assert.Equal("7000", kiosk.Ui(() => Kiosk.Field<Label>(count, "lblTotalPrice").Text));

                // The 2-inch cut layouts start from their own unit price.
                kiosk.Ui(() => kiosk.Main.bFrame2inchCut = true);
                kiosk.Tap(count, "picPlus");
                // Going from 2 to 3 copies prices the first copy at CutUnitPrice and the two
                // others at AddPrice.
                Assert.Equal(kiosk.Main.CutUnitPrice + 2 * kiosk.Main.AddPrice, kiosk.Main.dTotalPrice);
                kiosk.Tap(count, "picMinus");

                kiosk.Tap(count, "picForward");
                frmPayment payment = kiosk.Screen<frmPayment>();
                // The payment screen shows the total it still needs.
                Assert.Equal("7000", kiosk.Ui(() => Kiosk.Field<Label>(payment, "lblNeedMoney").Text));
            }
        }

        [Fact]
        public void DeclinedCardReturnsToPaymentAndApprovedCardStartsShooting()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.ChooseHorizontalBasicBackground();
                // The amount TestApproval approves below.
                kiosk.Ui(() => kiosk.Main.dTotalPrice = 5000);
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT));
                // The card attempt shows a modal message. Queued with BeginInvoke, the tap runs on
                // the UI thread while this thread stays free to answer the message.
                kiosk.Main.BeginInvoke(new Action(() => kiosk.Tap(kiosk.Screen<frmPayment>(), "picCard")));
                // Declined, since TestApproval approves nothing yet.
                Assert.Equal("승인 거절", kiosk.AnswerMessage());
                kiosk.Screen<frmPayment>();
                // No payment method is recorded after a decline.
                Assert.Equal(frmMain.PAYMENT_METHOD.METHOD_NONE, kiosk.Main.nPaymentMethod);

                // Approves only 5000. It is reset in finally so that later tests see declines
                // again.
                TL3600.TestApproval = amount => amount == 5000;
                try
                {
                    // Tapped directly, since an approval raises no message.
                    kiosk.Tap(kiosk.Screen<frmPayment>(), "picCard");
                    kiosk.Screen<frmShooting>();
                    Assert.Equal(frmMain.PAYMENT_METHOD.METHOD_CARD, kiosk.Main.nPaymentMethod);
                }
                finally
                {
                    TL3600.TestApproval = null;
                }
            }
        }

        [Fact]
        public void CashWithoutAcceptorReturnsToPayment()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT));
                // Queued for the same reason as the card tap: the failure shows a modal message.
                kiosk.Main.BeginInvoke(new Action(() => kiosk.Tap(kiosk.Screen<frmPayment>(), "picCash")));
                // The message shown when the bill acceptor cannot connect.
                Assert.Equal("지폐인식기 연결에 실패하였습니다", kiosk.AnswerMessage());
                kiosk.Screen<frmPayment>();
            }
        }

        [Fact]
        public void CashBillsAddUpToTheTotalAndStartShooting()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.ChooseHorizontalBasicBackground();
                kiosk.Ui(() => kiosk.Main.dTotalPrice = 7000);
                // The cash screen waits for the acceptor's connection answer, so it is opened
                // without blocking this thread.
                kiosk.Main.BeginInvoke(new Action(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT_CASH)));

                // The acceptor's replies, as OnePlus takes them off the serial line: the connection
                // answer while the screen waits for it, then each bill once it is stacked.
                OnePlus oneplus = Kiosk.WaitFor(() =>
                {
                    frmPaymentCash cash = Kiosk.Field<frmPaymentCash>(kiosk.Main, "dlgPaymentCash");
                    return cash == null ? null : Kiosk.Field<OnePlus>(cash, "oneplus");
                }, "the bill acceptor", 10);
                // Stands in for the acceptor's connection answer.
                typeof(OnePlus).GetProperty("Connection_OK", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oneplus, true);

                frmPaymentCash screen = kiosk.Screen<frmPaymentCash>();
                DeliverBill(oneplus, 5000);
                // 5000 is still short of 7000, so the screen only shows the amount paid so far.
                Kiosk.WaitFor(() => kiosk.Ui(() => Kiosk.Field<Label>(screen, "lblInputMoney").Text) == "5000" ? "" : null, "the first bill");
                Assert.Equal(frmMain.PAYMENT_METHOD.METHOD_NONE, kiosk.Main.nPaymentMethod);

                // 10000 now covers 7000, so shooting starts and the payment counts as cash.
                DeliverBill(oneplus, 5000);
                kiosk.Screen<frmShooting>();
                Assert.Equal(frmMain.PAYMENT_METHOD.METHOD_CASH, kiosk.Main.nPaymentMethod);
            }
        }

        [Fact]
        public void AnUnattendedStepFallsBackToWelcome()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME_XY));
                frmFrameXY orientation = kiosk.Screen<frmFrameXY>();
                // The unattended countdown starts at two minutes.
                Assert.Equal("02:00", kiosk.Ui(() => Kiosk.Field<Label>(orientation, "lblLeaveTimer").Text));
                // Cut to two seconds on the UI thread, so the timeout comes within the test's
                // wait.
                kiosk.Ui(() => typeof(frmFrameXY).GetField("leaveSeconds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(orientation, (ushort)2));
                Kiosk.WaitFor(() => kiosk.Ui(() => Kiosk.Field<Label>(orientation, "lblLeaveTimer").Text) == "00:01" ? "" : null, "the countdown", 5);
                // When the countdown ends, the kiosk falls back to the welcome screen.
                kiosk.Screen<frmWelcome>(5);
            }
        }

        private static void DeliverBill(OnePlus oneplus, double bill)
        {
            EventHandler handler = Kiosk.Field<EventHandler>(oneplus, "OnePlusEvent");
            // Raised on a thread other than the UI thread, as a serial reader would raise it. Join
            // makes sure the handler has returned before the test checks the screen.
            Thread serial = new Thread(() => handler(oneplus, new OnePlus.OnePlusEventArgs { InputBill = bill }));
            serial.Start();
            serial.Join();
        }
    }
}
