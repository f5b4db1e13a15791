// Stand-in for the phone (no Android device here): `dotnet run --project stubs/Device [-- <deep link>]`, then lines on stdin.
using System;

namespace Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // What the app writes to the console goes to the log (stderr), as on a phone; the screen to stdout.
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            var device = new Device();
            screen.Write(device.Boot(args.Length > 0 ? args[0] : null));
            while (!device.Quit)
            {
                if (!Console.IsInputRedirected)
                {
                    screen.Write("> ");
                }
                var line = Console.ReadLine();
                if (line == null)
                {
                    break;
                }
                if (Console.IsInputRedirected)
                {
                    screen.WriteLine("> " + line);
                }
                screen.Write(device.Execute(line));
            }
        }
    }
}
