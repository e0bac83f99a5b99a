using System;
using System.IO;
using System.Linq;
using System.Threading;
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
                // Leaving the window and coming back with Run still ticked goes on polling. With no
                // window manager here, the form is told of both as it would be by one.
                Ui.Raise(cal, "OnDeactivate");
                Ui.Raise(cal, "OnActivated");
                File.WriteAllText(readings, "1 2 3 4 5 6 7 8");
                Assert.True(Ui.Pump(() => Analog(cal) == "1 2 3 4 5 6 7 8"));

                Ui.Tick(cal, "cbBigRun", false);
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
                Ui.ClickServed(cal, "BT_APPLY");
                Ui.Type(cal, "tbBlight", "12");
                Ui.Tick(cal, "cbScanMode", false);
                Ui.Click(cal, "BT_GET_PARAMS");
                Assert.True(Ui.Pump(() => Ui.Text(cal, "tbBlight") == "55"));
                Assert.True(Ui.Get<CheckBox>(cal, "cbScanMode").Checked);
            }
        }

        /// <summary>Ticks Run, lets it poll, and returns while a reading is in flight, so that a click lands during it.</summary>
        static void WhilePolling(BigCalibrate cal)
        {
            StickData sdata = StickData.Get();
            Ui.Tick(cal, "cbBigRun", true);
            Assert.True(Ui.Pump(() => Analog(cal) == "100 200 300 400 500 600 700 800"));
            DateTime end = DateTime.Now.AddSeconds(5);
            while (sdata.trigger != 0 && DateTime.Now < end) Application.DoEvents();
            while (sdata.trigger == 0 && DateTime.Now < end) Application.DoEvents(); // a tick raises the next reading
            Thread.Sleep(1); // the worker takes it within 1 ms, and the board answers in 1 ms
        }

        [Fact]
        public void GetAndApplyParameterWhileRunIsPollingAreServed()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                for (int i = 0; i < 3; i++) // a click lost to the reading in flight shows within a few
                {
                    WhilePolling(cal);
                    Ui.Type(cal, "tbBlight", "");
                    Ui.Click(cal, "BT_GET_PARAMS");
                    Assert.True(Ui.Pump(() => Ui.Text(cal, "tbBlight") != "", 0.5), "Get Parameter was lost");

                    WhilePolling(cal);
                    Ui.Type(cal, "tbBlight", (60 + i).ToString());
                    Ui.ClickServed(cal, "BT_APPLY");
                    Ui.Type(cal, "tbBlight", "");
                    Ui.Click(cal, "BT_GET_PARAMS");
                    Assert.True(Ui.Pump(() => Ui.Text(cal, "tbBlight") != ""));
                    Assert.Equal((60 + i).ToString(), Ui.Text(cal, "tbBlight"));
                }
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

        /// <summary>Opens a channel's dialog (button 1..8) and waits for its stored settings.</summary>
        static T Dialog<T>(BigCalibrate cal, string button) where T : Form
        {
            Ui.Click(cal, button);
            T dlg = Ui.Owned<T>(cal);
            Assert.True(Ui.Pump(() => Ui.Text(dlg, "tbRawCounts") != ""));
            return dlg;
        }

        static string Settings(Form dlg, params string[] boxes)
        {
            return string.Join(" ", boxes.Select(box => Ui.Text(dlg, box)));
        }

        static readonly string[] OneRange = { "tbMinCounts", "tbDBTopCounts", "tbMaxCounts", "tbRawCounts" };

        [Fact]
        public void OneRangeShowsTheChannelsStoredSettings()
        {
            using (MainForm main = Ui.Start())
            {
                Calib1Range dlg = Dialog<Calib1Range>(Open(main), "bt1Range3");
                Assert.Equal("0 20 1023 300", Settings(dlg, OneRange)); // the stand-in's defaults
                Assert.Equal("285", Ui.Text(dlg, "tbOutput"));
                Assert.False(Ui.Get<CheckBox>(dlg, "ckReverse").Checked);
            }
        }

        [Fact]
        public void OneRangeRunFollowsTheReadingAndSetMinimumCopiesIt()
        {
            using (MainForm main = Ui.Start())
            {
                Calib1Range dlg = Dialog<Calib1Range>(Open(main), "bt1Range4");
                Ui.Tick(dlg, "cbRun", true);
                File.WriteAllText(readings, "1 2 3 444 5 6 7 8");
                Assert.True(Ui.Pump(() => Ui.Text(dlg, "tbRawCounts") == "444"));
                Ui.Click(dlg, "btSetMinimum");
                Assert.Equal("444", Ui.Text(dlg, "tbMinCounts"));
            }
        }

        [Fact]
        public void OneRangeApplyIsKeptForThatChannelOnly()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                Calib1Range dlg = Dialog<Calib1Range>(cal, "bt1Range1");
                string output = Ui.Text(dlg, "tbOutput");
                Ui.Type(dlg, "tbMaxCounts", "900");
                Ui.Tick(dlg, "ckReverse", true);
                Ui.ClickServed(dlg, "btApply");
                dlg.Close();

                dlg = Dialog<Calib1Range>(cal, "bt1Range1");
                Assert.Equal("0 20 900 100", Settings(dlg, OneRange));
                Assert.True(Ui.Get<CheckBox>(dlg, "ckReverse").Checked);
                Assert.NotEqual(output, Ui.Text(dlg, "tbOutput"));
                dlg.Close();

                dlg = Dialog<Calib1Range>(cal, "bt1Range2");
                Assert.Equal("0 20 1023 200", Settings(dlg, OneRange));
            }
        }

        [Fact]
        public void OneRangeApplyOfABoxThatIsNotANumberShowsAMessageAndSendsNothing()
        {
            using (MainForm main = Ui.Start())
            {
                Calib1Range dlg = Dialog<Calib1Range>(Open(main), "bt1Range5");
                Ui.Type(dlg, "tbMaxCounts", "max");
                Assert.Equal("Minimum, Dead Band Top and Maximum Counts must be numbers", Ui.MessageOf(dlg, "btApply"));
                Assert.Equal(0, StickData.Get().trigger);
            }
        }

        static readonly string[] CenterZero = { "tbMinCounts", "tbDBBottomCounts", "tbDBTopCounts", "tbMaxCounts", "tbRawCounts" };

        [Fact]
        public void CenterZeroShowsTheChannelsStoredSettings()
        {
            using (MainForm main = Ui.Start())
            {
                CalibCenterZero dlg = Dialog<CalibCenterZero>(Open(main), "btCZero6");
                Assert.Equal("0 0 20 1023 600", Settings(dlg, CenterZero));
            }
        }

        [Fact]
        public void CenterZeroApplyIsKeptWithBothDeadBandEnds()
        {
            using (MainForm main = Ui.Start())
            {
                BigCalibrate cal = Open(main);
                CalibCenterZero dlg = Dialog<CalibCenterZero>(cal, "btCZero5");
                Ui.Type(dlg, "tbDBBottomCounts", "450");
                Ui.Type(dlg, "tbDBTopCounts", "550");
                Ui.ClickServed(dlg, "btApply");
                dlg.Close();

                dlg = Dialog<CalibCenterZero>(cal, "btCZero5");
                Assert.Equal("0 450 550 1023 500", Settings(dlg, CenterZero));
                Assert.Equal("512", Ui.Text(dlg, "tbOutput")); // in the dead band: the centre
                dlg.Close();

                Calib1Range range = Dialog<Calib1Range>(cal, "bt1Range5");
                Assert.Equal("550", Ui.Text(range, "tbDBTopCounts"));
            }
        }
    }
}
