/*
 * Checks the program's printed report against a sample kit description, step by step: device list,
 * firmware, status, XBoard setup, transponder authentication, page reads and closing. SampleKit
 * builds the kit text and starts one ProgramRun, and xUnit shares that fixture, so the program
 * runs once and every fact reads the same output and exit code. ErrorPathTests starts a fresh run
 * for each case on an edited kit and expects exit code 1.
 */
using elroLor;
using Xunit;

namespace TeDKit2.Tests
{
    public sealed class SampleKit
    {
        public const string Devices =
            "device 1 8 1234567 17 FOREIGN1 Other USB device\n" +
            "device 1 8 403BA18 4386 OB000123 PHTESTKIT2 A\n";
        public const string Transponder =
            "page 0 1E9C4A37\npage 1 4D494B52\npage 2 00000000\npage 3 06AA4854\n" +
            "page 4 00000000\npage 5 12345678\npage 6 CAFEBABE\npage 7 0000FF01\n";
        public const string Kit = Devices +
            "firmware 2 3 14\n" +
            "status 5120 4096 154 16000000\n" + Transponder;

        /// <summary>
        /// Created once per test class by xUnit, so this single run feeds all ExampleTests facts.
        /// </summary>
        public ProgramRun Run { get; } = new ProgramRun(Kit);
    }

    public class ExampleTests : IClassFixture<SampleKit>
    {
        readonly string output;
        readonly int exitCode;

        public ExampleTests(SampleKit kit)
        {
            output = kit.Run.Output;
            exitCode = kit.Run.ExitCode;
        }

        [Fact]
        public void ListsTheDevicesAndUsesTheObsariaKit()
        {
            Assert.Contains("Number of devices found: 2", output);
            Assert.Contains("DeviceID     : 1234567", output);
            // The second device line maps in order to DeviceID, LocID, SerialNumber and
            // Description.
            Assert.Contains("DeviceID     : 403BA18\nLocID        : 4386\nSerialNumber : OB000123\nDescription  : PHTESTKIT2 A\n", output);
            // A kit with only the foreign line finds no kit (see ErrorPathTests), so #1 here is
            // the second listed device.
            Assert.Contains("Device being used: #1", output);
        }

        [Fact]
        public void ReadsTheFirmware()
        {
            Assert.Contains("Firmware Code    : 2\nFirmware Version : 3.14\n", output);
        }

        [Fact]
        public void ReadsTheDeviceStatus()
        {
            Assert.Contains("μC memory free : 5120\n", output);
            Assert.Contains("μc memory largest block free: 4096\n", output);
            // The expected voltage uses the same float product and default formatting, e.g. 154 ×
            // 0.03255f, so the printed text matches exactly.
            Assert.Contains(string.Format("Supply Voltage : {0}\n", 154 * 0.03255f), output);
            Assert.Contains("μC clock frequency : 16000000 Hz\n", output);
        }

        [Fact]
        public void ConfiguresTheXBoardTransmissionAndReception()
        {
            Assert.Contains("config the ABIC1 XBoard OK", output);
            Assert.Contains("Configuring the Data Transmission OK", output);
            Assert.Contains("Configuring the Data Reception OK", output);
            Assert.DoesNotContain("failure code", output);
        }

        [Fact]
        public void AuthenticatesTheTransponder()
        {
            // The IDE is page 0 in lower case, and the password is page 3 (06AA4854) without its
            // top byte.
            Assert.Contains("transponder IDE: 1e9c4a37\ntransponder password: aa4854\nauthentication successful\n", output);
        }

        [Fact]
        public void ReadsPagesZeroToSeven()
        {
            Assert.Contains("page 0 := 1e9c4a37\npage 1 := 4d494b52\npage 2 := 00000000\npage 3 := 06aa4854\n" +
                "page 4 := 00000000\npage 5 := 12345678\npage 6 := cafebabe\npage 7 := 0000ff01\n", output);
            // Checks that no read failed anywhere in the output, not just among pages 0 to 7.
            Assert.DoesNotContain("Unable", output);
        }

        [Fact]
        public void ClosesTheDevice()
        {
            // EndsWith proves that closing is the last thing printed.
            Assert.EndsWith("Closing device #1.\n", output);
            Assert.Equal(0, exitCode);
        }
    }

    public class ErrorPathTests
    {
        [Theory]
        [InlineData("# no device attached\n", "No TED-Kit-2 detected, tests aborted.")]
        [InlineData("device 1 8 1234567 17 FOREIGN1 Other USB device\n", "No OBSARIA TED-Kit-2 device found, test aborted.")]
        public void StopsWithoutAnObsariaKit(string kit, string message)
        {
            var run = new ProgramRun(kit);
            Assert.Equal(1, run.ExitCode);
            Assert.Contains(message, run.Output);
        }

        [Theory]
        [InlineData(SampleKit.Transponder, "", "Unable to send authentication init, test aborted. Error code b001")]
        [InlineData("page 1 4D494B52", "page 1 4D494B53", "Unable to send authentication start, test aborted. Error code b001")]
        [InlineData("page 5 12345678\n", "", "Unable to read page 5 of block #0 of segment #1,test aborted. Error code b001")]
        public void AbortsTheTestWhenTheTransponderFails(string kitLine, string replacement, string message)
        {
            // kitLine must occur verbatim in Kit, or the kit stays unchanged and the run succeeds,
            // failing the assertions. The first case removes every page line, and the second
            // alters one digit of page 1.
            var run = new ProgramRun(SampleKit.Kit.Replace(kitLine, replacement));
            Assert.EndsWith(message + "\n", run.Output);
            Assert.Equal(1, run.ExitCode);
        }

        [Fact]
        public void ToStringStopsAtTheFirstNul()
        {
            // Only the 12 bytes before the first zero form the result, so the trailing 66 is
            // ignored.
            Assert.Equal("PHTESTKIT2 A", API.toString(new byte[] { 80, 72, 84, 69, 83, 84, 75, 73, 84, 50, 32, 65, 0, 66, 0 }));
        }
    }
}
