/*
 * Exercises the firmware download from the form through to the flash file. Each test gets its own
 * empty temporary flash file, whose path is published in BTIO42_FLASH before the form starts, and
 * a fresh .hex path that is not created until a test writes it. A test types a path into
 * tbFileToDL and clicks butErase, then checks the flash file's lines and the progressFW bar.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace btio42Config.Tests
{
    public class FirmwareTests : IDisposable
    {
        readonly string flash = Path.GetTempFileName();
        /// <summary>
        /// Only a name: File.Delete in Dispose does not throw when a test never wrote this file.
        /// </summary>
        readonly string hex = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".hex");

        public FirmwareTests()
        {
            // Set in the constructor, so it is in place before Ui.Start builds the form.
            Environment.SetEnvironmentVariable("BTIO42_FLASH", flash);
        }

        public void Dispose()
        {
            File.Delete(flash);
            File.Delete(hex);
        }

        static string[] Records(int count)
        {
            // Each line has 16 data bytes at address i*16, e.g. i = 1 gives ":10001000" followed
            // by 34 'A's; for 2000 records the last address is 0x7CF0.
            return Enumerable.Range(0, count).Select(i => string.Format(":10{0:X4}00{1}", i * 16 % 0x10000, new string('A', 34))).ToArray();
        }

        [Fact]
        public void TypedHexFileIsProgrammedAndTheBarReachesItsEnd()
        {
            // The first record is longer than one report holds, so it goes in two pieces.
            string[] records = { ":20000000" + new string('5', 64) + "C0", ":10002000000102030405060708090A0B0C0D0E0F58", ":00000001FF" };
            File.WriteAllLines(hex, records);
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbFileToDL", hex);
                Ui.ClickServed(main, "butErase");
                // Every record, including the end-of-file record, must reach the flash file
                // unchanged and in order.
                Assert.Equal(records, File.ReadAllLines(flash));
                ProgressBar bar = Ui.Get<ProgressBar>(main, "progressFW");
                Assert.True(Ui.Pump(() => bar.Value == bar.Maximum));
            }
        }

        [Fact]
        public void NameNotEndingInHexOrMissingFileShowsAMessageAndSendsNothing()
        {
            File.WriteAllText(flash, "programmed before\n");
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbFileToDL", flash);
                // The temporary flash name does not end in .hex, so the first check fails before
                // the file is looked for.
                Assert.Equal("HEX Firmware file must be specified", Ui.MessageOf(main, "butErase"));
                Ui.Type(main, "tbFileToDL", hex);
                Assert.Equal("HEX Firmware file not found: " + hex, Ui.MessageOf(main, "butErase"));
                Assert.Equal(0, StickData.Get().trigger);
                Assert.Equal("programmed before\n", File.ReadAllText(flash));
            }
        }

        [Fact]
        public void AbortStopsTheUpdateAndResetsTheBar()
        {
            File.WriteAllLines(hex, Records(2000));
            using (MainForm main = Ui.Start())
            {
                Ui.Type(main, "tbFileToDL", hex);
                Ui.Click(main, "butErase");
                // Plain Click, not ClickServed, so the test can abort while more than 200 records
                // are still in flight.
                Assert.True(Ui.Pump(() => main.gbProgress > 200));
                Ui.ClickServed(main, "butAbortUpdate");
                int programmed = File.ReadAllLines(flash).Length;
                // Between 1 and 1999 lines shows the update was cut off part-way.
                Assert.InRange(programmed, 1, 1999);
                ProgressBar bar = Ui.Get<ProgressBar>(main, "progressFW");
                Assert.True(Ui.Pump(() => bar.Value == 1));
            }
        }
    }
}
