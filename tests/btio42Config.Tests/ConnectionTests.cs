using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace btio42Config.Tests
{
    public class ConnectionTests
    {
        const string Found = "Device Found: AttachedState = TRUE";
        const string NotDetected = "Device Not Detected: Verify Connection/Correct Firmware";

        [Fact]
        public void StartFindsTheBoard()
        {
            using (MainForm main = Ui.Start())
            {
                Assert.Equal(1, main.AttachedState);
                Assert.Equal(Found, Ui.Text(main, "StatusBox_txtbx"));
            }
        }

        [Fact]
        public void ConnectFindsOnlyTheBoardWithThePresentPid()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbPresentPID", "1234");
                Ui.Click(main, "btRetry");
                Assert.True(Ui.Pump(() => Ui.Text(main, "StatusBox_txtbx") == NotDetected));
                Assert.Equal(0, main.AttachedState);

                Ui.Type(main, "tbPresentPID", "2928");
                Ui.Click(main, "btRetry");
                Assert.True(Ui.Pump(() => Ui.Text(main, "StatusBox_txtbx") == Found));
            }
        }

        [Fact]
        public void DeviceChangeMessagesAttachAndDetach()
        {
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbPresentPID", "1234"); // the board with this PID is gone
                DeviceChange(main, 0x8004);
                Assert.Equal(0, main.AttachedState);

                Ui.Type(main, "tbPresentPID", "2928"); // and here it comes
                DeviceChange(main, 0x8000);
                Assert.Equal(1, main.AttachedState);

                Ui.Type(main, "tbPresentPID", "1234");
                DeviceChange(main, 0x8004);
                Assert.Equal(0, main.AttachedState);
            }
        }

        static void DeviceChange(MainForm main, int change)
        {
            object[] args = { Message.Create(main.Handle, 0x0219, (IntPtr)change, IntPtr.Zero) };
            typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }
    }
}
