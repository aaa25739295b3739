using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

// The start: builds the scene, then runs 60 frames a second and the typed commands between them.
public static class Program
{
    public static void Main(string[] args)
    {
        SceneBuilder.Build(args.Length > 0 ? args[0] : "127.0.0.1:8080");
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            lines.Enqueue(null);
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        while (true)
        {
            Commands.Frame();
            string command;
            // A null line is the end of input.
            if (lines.TryDequeue(out command) && (command == null || !Commands.Run(command, Console.Out)))
            {
                return;
            }
            // A long command (frames N) does not make the clock rush to catch up.
            next = Math.Max(next + 1000.0 / 60, clock.Elapsed.TotalMilliseconds);
            int wait = (int)(next - clock.Elapsed.TotalMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }
}
