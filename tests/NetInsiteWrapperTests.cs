/*
 * Checks each NetInsiteWrapper call by comparing the log file's text with the exact tab-separated
 * record, ending in a newline, that the call should append. xUnit creates a new class instance for
 * each test, so every test gets its own fresh log file through the field and constructor. Dispose
 * then clears STUB_LOG and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Elneto.Tests
{
    // Runs each job through NetInsiteWrapper against the stand-in in stubs/, which appends one
    // line a call to the file named by STUB_LOG.
    public class NetInsiteWrapperTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file empty, so Logged returns only what the current test's
        /// calls appended.
        /// </summary>
        readonly string log = Path.GetTempFileName();

        public NetInsiteWrapperTests()
        {
            Environment.SetEnvironmentVariable("STUB_LOG", log);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("STUB_LOG", null);
            File.Delete(log);
        }

        string Logged()
        {
            return File.ReadAllText(log);
        }

        [Fact]
        public void AdiServerSelectReturnsTheSelectedServer()
        {
            // ADI_SERVER is cleared right after the call and before the asserts, so a failing
            // assert cannot leave it set for later tests.
            Environment.SetEnvironmentVariable("ADI_SERVER", "rig-server-7");
            string server;
            NetInsiteWrapper.AdiServerSelect(out server);
            Environment.SetEnvironmentVariable("ADI_SERVER", null);
            Assert.Equal("rig-server-7", server);
            Assert.Equal("NETAdiServerSelect\tcontent\t100\n", Logged());
        }

        [Fact]
        public void ExportedFileImportsThroughTheCallback()
        {
            // exportADI writes into this empty temp file, and importADI reads the same file back
            // one line per callback.
            string file = Path.GetTempFileName();
            var lines = new List<string>();
            NetInsiteWrapper.ImportAdiCallBackDelegate callback = line => { lines.Add(line); return true; };
            Assert.True(NetInsiteWrapper.exportADI("Well 1", "Run 2", file));
            Assert.True(NetInsiteWrapper.importADI(true, file, callback));
            File.Delete(file);
            Assert.Equal(new[] { "Well=Well 1", "Run=Run 2" }, lines);
        }

        [Fact]
        public void SessionLogMessageIsLogged()
        {
            NetInsiteWrapper.SessionLogMessage("Major", "Minor", "message text");
            Assert.Equal("SessionLogMessage\tMajor\tMinor\tmessage text\n", Logged());
        }

        [Fact]
        public void AlarmAddPassesStatusAndCategory()
        {
            NetInsiteWrapper.AlarmAdd("server", "app", (short)NetInsiteWrapper.AlarmStatus.ALARM,
                (short)NetInsiteWrapper.AlarmCategory.PIT, "pit high");
            // The enum members, cast to short, appear in the record as the numbers 10 and 2.
            Assert.Equal("AlarmAdd\tserver\tapp\t10\t2\tpit high\n", Logged());
        }

        [Fact]
        public void RegisterWithCpThenUnRegisterOnce()
        {
            Assert.True(NetInsiteWrapper.RegisterWithCp("proc", NetInsiteWrapper.CpRegistrationOptions.CP_RESTART
                | NetInsiteWrapper.CpRegistrationOptions.CP_NORMAL_PRIORITY
                | NetInsiteWrapper.CpRegistrationOptions.CP_START_ORDER_2));
            // StartsWith allows the log to hold more text after the registration record.
            Assert.StartsWith("RegisterWithCp\tproc\t8705\t0\t0\t0\n", Logged());
            Assert.True(NetInsiteWrapper.UnRegisterWithCp());
            // Only the first UnRegisterWithCp after a registration succeeds; a repeated call
            // returns false.
            Assert.False(NetInsiteWrapper.UnRegisterWithCp());
        }

        [Fact]
        public void InvokeProcessingUsingProcManPassesItsArguments()
        {
            Assert.True(NetInsiteWrapper.InvokeProcessingUsingProcMan("server", 3, "run.exe /x"));
            Assert.Equal("InvokeProcessingUsingProcMan\tserver\t3\trun.exe /x\n", Logged());
        }

        [Fact]
        public void MessageBeepDefaultPassesMinusOne()
        {
            Assert.True(NetInsiteWrapper.MessageBeep(NetInsiteWrapper.MessageBeepType.Default));
            // 4294967295 is -1 read as an unsigned 32-bit number.
            Assert.Equal("MessageBeep\t4294967295\n", Logged());
        }
    }
}
