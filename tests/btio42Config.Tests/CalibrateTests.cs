using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace btio42Config.Tests
{
    public class CalibrateTests : IDisposable
    {
        readonly string readings = Path.GetTempFileName();

        public CalibrateTests()
        {
            File.WriteAllText(readings, "100 200 300 400 500 600 700 800");
            Environment.SetEnvironmentVariable("BTIO42_READINGS", readings);
        }

        public void Dispose()
        {
            File.Delete(readings);
        }

        static BigCalibrate Open(MainForm main)
        {
            Ui.Click(main, "btCalibrate");
            return Ui.Owned<BigCalibrate>(main);
        }

        static string Analog(Form form)
        {
            return string.Join(" ", Enumerable.Range(1, 8).Select(n => Ui.Text(form, "tbAna" + n)));
        }

        [Fact]
        public void RunShowsTheReadingsAndFollowsThemUntilUnticked()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                Ui.Tick(cal, "cbBigRun", true);
                Assert.True(Ui.Pump(() => Analog(cal) == "100 200 300 400 500 600 700 800"));
                File.WriteAllText(readings, "1 2 3 4 5 6 7 8");
                Assert.True(Ui.Pump(() => Analog(cal) == "1 2 3 4 5 6 7 8"));

                Ui.Tick(cal, "cbBigRun", false);
                Ui.Served();
                File.WriteAllText(readings, "9 9 9 9 9 9 9 9");
                Assert.False(Ui.Pump(() => Analog(cal) != "1 2 3 4 5 6 7 8", 0.3));
            }
        }

        [Fact]
        public void GetParameterShowsTheBoardsParameters()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                Ui.Click(cal, "BT_GET_PARAMS");
                Assert.True(Ui.Pump(() => Ui.Text(cal, "tbFirmwareVersion") != ""));
                Assert.Equal("2.03", Ui.Text(cal, "tbFirmwareVersion")); // the stand-in's version 3
                Assert.Matches("^[0-9]+$", Ui.Text(cal, "tbBlight"));
            }
        }

        [Fact]
        public void AppliedParametersAreKeptByTheBoard()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                Ui.Type(cal, "tbBlight", "55");
                Ui.Tick(cal, "cbScanMode", true);
                Ui.Click(cal, "BT_APPLY");
                Ui.Served();
                Ui.Type(cal, "tbBlight", "12");
                Ui.Tick(cal, "cbScanMode", false);
                Ui.Click(cal, "BT_GET_PARAMS");
                Assert.True(Ui.Pump(() => Ui.Text(cal, "tbBlight") == "55"));
                Assert.True(Ui.Get<CheckBox>(cal, "cbScanMode").Checked);
            }
        }

        [Fact]
        public void BacklightThatIsNotANumberShowsAMessageAndSendsNothing()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                Ui.Type(cal, "tbBlight", "bright");
                Assert.Equal("Backlight Brilliance must be a number 0..100", Ui.MessageOf(cal, "BT_APPLY"));
                Assert.Equal(0, StickData.Get().trigger);
            }
        }
    }
}
