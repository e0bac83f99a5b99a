/*
 * Checks that settings sent by the form are kept by the board. A value is sent with ClickServed,
 * the control is overwritten, btReadParams is clicked, and Pump waits until the form shows the
 * sent value again. The PID test changes the PID the board answers on and changes it back at the
 * end. The last test checks the validation messages and that StickData.trigger stays zero, meaning
 * no request was raised.
 */
using System.Windows.Forms;
using Xunit;

namespace btio42Config.Tests
{
    public class RequestTests
    {
        [Fact]
        public void IdentificationStringIsKeptByTheBoard()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbIdentString", "Left Stick");
                Ui.ClickServed(main, "butSetIdentification");
                Ui.Type(main, "tbIdentString", "something else");
                Ui.Click(main, "btReadParams");
                // Pump rather than an immediate check, because the text is only updated once the
                // read request has been served.
                Assert.True(Ui.Pump(() => Ui.Text(main, "tbIdentString") == "Left Stick"));
            }
        }

        [Fact]
        public void AppTypeIsKeptByTheBoard()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Get<RadioButton>(main, "rbGamePort").Checked = true;
                Ui.ClickServed(main, "btSaveAppType");
                Ui.Get<RadioButton>(main, "rbCustomHID").Checked = true;
                Ui.Click(main, "btReadParams");
                Assert.True(Ui.Pump(() => Ui.Get<RadioButton>(main, "rbGamePort").Checked));
            }
        }

        [Fact]
        public void NewPidIsWhereTheBoardIsFoundAfterwards()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbNewPID", "3000");
                Ui.ClickServed(main, "butSetPID");
                Ui.Click(main, "btRetry");
                // The board now answers only on PID 3000, so retrying with the old present PID
                // attaches nothing.
                Assert.Equal(0, main.AttachedState);
                Ui.Type(main, "tbPresentPID", "3000");
                Ui.Click(main, "btRetry");
                Assert.Equal(1, main.AttachedState);

                Ui.Type(main, "tbNewPID", "2928"); // back as it was for the other tests
                Ui.ClickServed(main, "butSetPID");
            }
        }

        [Fact]
        public void EmptyOrWrongBoxesShowAMessageAndSendNothing()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbIdentString", "");
                Assert.Equal("An ID String must be filled in", Ui.MessageOf(main, "butSetIdentification"));
                Assert.Equal(0, StickData.Get().trigger);

                // An empty box, a value that is not decimal, and 70000, which is above 65535, must
                // each be rejected.
                foreach (string pid in new[] { "", "0b70", "70000" })
                {
                    Ui.Type(main, "tbNewPID", pid);
                    Assert.Equal("A new PID (decimal, 0..65535) must be filled in", Ui.MessageOf(main, "butSetPID"));
                    Assert.Equal(0, StickData.Get().trigger);
                }
            }
        }
    }
}
