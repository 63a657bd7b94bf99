/*
 * Checks how the command-response classes parse the text a board sends back: fields end with ';',
 * lines end with a carriage return, and most replies close with an "OK;" line. Each case gives a
 * complete reply, which Parse accepts, and a truncated or wrong one, which it rejects, then reads
 * ResponseString, ResponseStrings, DataFields or Data. The last test starts a CommandQueue's
 * handling thread and checks that Deactivate ends it.
 */
using System.Reflection;
using System.Threading;
using Custom.Core.Communications;
using Welvirel.Eaf.Core.Communications;
using Xunit;

namespace Mimeto.Tests
{
    public class CommandResponseTests
    {
        [Fact]
        public void SoftwareVersionOfEachBoardKind()
        {
            CommandResponseSoftwareVersion control = new CommandResponseSoftwareVersion();
            // ResponseString holds the value after the first tag, and ResponseStrings keys each
            // value by its tag, here "SWC" to "00813".
            Assert.True(control.Parse("SWC;00813;\rOK;\r"));
            Assert.Equal("00813", control.ResponseString);
            Assert.Equal("00813", control.ResponseStrings["SWC"]);

            CommandResponseSoftwareVersion extension = new CommandResponseSoftwareVersion();
            // With an extension board the reply carries two version lines; ResponseString still
            // gives the first (SWC) value, and the SWE value is reached by its tag.
            Assert.True(extension.Parse("SWC;00815;\rSWE;00607;\rOK;\r"));
            Assert.Equal("00815", extension.ResponseString);
            Assert.Equal("00607", extension.ResponseStrings["SWE"]);

            CommandResponseSoftwareVersion display = new CommandResponseSoftwareVersion();
            Assert.True(display.Parse("SWD;00712;\rOK;\r"));
            Assert.Equal("00712", display.ResponseStrings["SWD"]);

            CommandResponseSoftwareVersion bootloader = new CommandResponseSoftwareVersion();
            // A board in its bootloader answers with a single token and no OK line; the whole
            // token becomes the response.
            Assert.True(bootloader.Parse("BOOTLOADER256C;\r"));
            Assert.Equal("BOOTLOADER256C", bootloader.ResponseString);

            CommandResponseSoftwareVersion garbled = new CommandResponseSoftwareVersion();
            // A reply cut off mid-field is rejected and leaves ResponseString null.
            Assert.False(garbled.Parse("SWC;008"));
            Assert.Null(garbled.ResponseString);
        }

        [Fact]
        public void SoftwareTypeNamesTheBoard()
        {
            CommandResponseSoftwareType control = new CommandResponseSoftwareType();
            Assert.True(control.Parse("SWC;00813;\rOK;\r"));
            // The software type takes the tag instead of the value, so the same reply gives "SWC"
            // here and "00813" above.
            Assert.Equal("SWC", control.ResponseString);

            CommandResponseSoftwareType display = new CommandResponseSoftwareType();
            Assert.True(display.Parse("SWD;00712;\rOK;\r"));
            Assert.Equal("SWD", display.ResponseString);

            CommandResponseSoftwareType bootloader = new CommandResponseSoftwareType();
            Assert.True(bootloader.Parse("BOOTLOADER128D;\r"));
            Assert.Equal("BOOTLOADER128D", bootloader.ResponseString);

            // A reply with neither a known tag nor a field end is rejected.
            Assert.False(new CommandResponseSoftwareType().Parse("XX"));
        }

        [Fact]
        public void BootloaderVersionReplies()
        {
            CommandResponseBootloaderVersion afterOk = new CommandResponseBootloaderVersion();
            // The bootloader version is found whether or not an OK line comes first.
            Assert.True(afterOk.Parse("OK;\rBOOTLOADER256C;\r"));
            Assert.Equal("BOOTLOADER256C", afterOk.ResponseString);

            CommandResponseBootloaderVersion alone = new CommandResponseBootloaderVersion();
            Assert.True(alone.Parse("BOOTLOADER128D;\r"));
            Assert.Equal("BOOTLOADER128D", alone.ResponseString);

            // An OK line without a bootloader token is rejected.
            Assert.False(new CommandResponseBootloaderVersion().Parse("OK;\r"));
        }

        [Fact]
        public void ChangeBaudrateAndWriteFileWaitForOk()
        {
            CommandResponseChangeBaudrate baudrate = new CommandResponseChangeBaudrate();
            Assert.True(baudrate.Parse("OK;\r"));
            Assert.Equal("OK", baudrate.ResponseString);
            // Both of these replies only have to confirm with OK; an ERR line or a partial "O"
            // fails.
            Assert.False(new CommandResponseChangeBaudrate().Parse("ERR;\r"));

            CommandResponseWriteSoftwareFile writeFile = new CommandResponseWriteSoftwareFile();
            Assert.True(writeFile.Parse("OK;\r"));
            Assert.Equal("OK", writeFile.ResponseString);
            Assert.False(new CommandResponseWriteSoftwareFile().Parse("O"));
        }

        [Fact]
        public void ReadParameterKeepsFieldsAndData()
        {
            CommandResponseReadParameter response = new CommandResponseReadParameter();
            // Parse is called with the whole text received so far, not only the new part: the
            // first call lacks the closing OK and fails, the second gets the full reply.
            Assert.False(response.Parse("P01;12;\rP02;"));
            Assert.True(response.Parse("P01;12;\rP02;7;\rOK;\r"));
            Assert.Equal("OK", response.ResponseString);
            // The reply is split at both ';' and '\r' with the empty pieces dropped, so
            // "P01;12;\rP02;7;\rOK;\r" gives five fields, and ResponseString is the final OK.
            Assert.Equal(new[] { "P01", "12", "P02", "7", "OK" }, response.DataFields);
            Assert.Equal("P01;12;\rP02;7;\rOK;\r", response.Data);
        }

        [Fact]
        public void QueueDeactivateEndsItsHandlingThread()
        {
            CommandQueue queue = new CommandQueue(new SerialConnection("COM9"));
            Assert.True(queue.Activate());
            // The handling thread is read through reflection by its private field name, so
            // renaming that field breaks this test.
            Thread thread = (Thread)typeof(CommandQueue).GetField("m_handleConnectionThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queue);

            queue.Deactivate();
            // Join returns false when five seconds pass, so a thread that Deactivate fails to stop
            // fails the test rather than hanging it.
            Assert.True(thread.Join(5000));
        }
    }
}
