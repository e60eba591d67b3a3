/*
 * Calls each NetInsiteWrapper function once in turn and prints its result, then shows CheckForNull
 * on three sample values. The server name from AdiServerSelect is passed on to AlarmAdd and
 * InvokeProcessingUsingProcMan. The file that exportADI writes is the one importADI reads back, so
 * the order of these calls matters.
 */
using System;
using System.IO;

namespace Elneto.Example
{
    class Program
    {
        static void Main()
        {
            string server;
            NetInsiteWrapper.AdiServerSelect(out server);
            Console.WriteLine("AdiServerSelect: " + server);

            var options = NetInsiteWrapper.CpRegistrationOptions.CP_RESTART
                | NetInsiteWrapper.CpRegistrationOptions.CP_NORMAL_PRIORITY
                | NetInsiteWrapper.CpRegistrationOptions.CP_START_ORDER_2;
            Console.WriteLine("RegisterWithCp: " + NetInsiteWrapper.RegisterWithCp("Example", options));

            NetInsiteWrapper.SessionLogMessage("Example", "Start", "example started");
            Console.WriteLine("SessionLogMessage: sent");
            NetInsiteWrapper.AlarmAdd(server, "Example", (short)NetInsiteWrapper.AlarmStatus.WARNING,
                (short)NetInsiteWrapper.AlarmCategory.PIT, "pit volume high");
            Console.WriteLine("AlarmAdd: sent");

            string file = Path.Combine(Path.GetTempPath(), "example.adi");
            Console.WriteLine("exportADI: " + NetInsiteWrapper.exportADI("Well 1", "Run 2", file));
            NetInsiteWrapper.ImportAdiCallBackDelegate callback = line =>
            {
                Console.WriteLine("  importADI line: " + line);
                return true;
            };
            Console.WriteLine("importADI: " + NetInsiteWrapper.importADI(true, file, callback));
            // Keeps the delegate reachable until importADI has returned, so the garbage collector
            // cannot reclaim it while the call may still invoke it.
            GC.KeepAlive(callback);

            Console.WriteLine("InvokeProcessingUsingProcMan: "
                + NetInsiteWrapper.InvokeProcessingUsingProcMan(server, 1, "process.exe /run"));
            Console.WriteLine("MessageBeep: " + NetInsiteWrapper.MessageBeep(NetInsiteWrapper.MessageBeepType.Ok));
            // This undoes the RegisterWithCp registration; the tests show that a second
            // UnRegisterWithCp returns false.
            Console.WriteLine("UnRegisterWithCp: " + NetInsiteWrapper.UnRegisterWithCp());

            Console.WriteLine("CheckForNull(DBNull, 7): " + COMSupport.CheckForNull(DBNull.Value, 7));
            Console.WriteLine("CheckForNull(\"42\", 0): " + COMSupport.CheckForNull("42", 0));
            // A string that cannot be converted gives back initVal, as the tests show for char,
            // byte, decimal and DateTime.
            Console.WriteLine("CheckForNull(\"abc\", 1.5): " + COMSupport.CheckForNull("abc", 1.5));
        }
    }
}
