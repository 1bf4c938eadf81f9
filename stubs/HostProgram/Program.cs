// Stand-in for the CAD program itself: `HostProgram.exe <plug-in dll> [drawing ...]`. Runs a
// WinForms message loop on the main thread and reads command lines and prompt answers from
// standard input; editor messages go to standard output.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace HostStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: HostProgram.exe <plug-in dll> [drawing ...]");
                return 2;
            }
            var runner = new HostRunner(args[0]);
            runner.Open(args.Skip(1));
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                runner.Run(() => WaitForLine(lines));
                System.Windows.Forms.Application.Exit();
            };
            timer.Start();
            System.Windows.Forms.Application.Run();
            runner.Terminate();
            return 0;
        }

        /// <summary>Waits for the next input line while keeping windows (palettes, dialogs) responsive.</summary>
        private static string WaitForLine(BlockingCollection<string> lines)
        {
            while (true)
            {
                if (lines.TryTake(out string line, 20)) return line;
                if (lines.IsCompleted) return null;
                System.Windows.Forms.Application.DoEvents();
            }
        }
    }
}
