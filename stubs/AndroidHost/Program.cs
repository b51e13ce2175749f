// The Android host's console: starts the app, then runs the commands read from standard input,
// one a line, printing the screen after each (see Host for the commands).
using System;
using System.Reflection;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (var host = new Host(Assembly.Load("TELVIDEX")))
            {
                try
                {
                    Console.WriteLine(host.Start());
                    string riga;
                    while (host.ExitCode == null && (riga = Console.ReadLine()) != null)
                    {
                        riga = riga.Trim();
                        if (riga.Length == 0)
                        {
                            continue;
                        }
                        if (riga == "quit")
                        {
                            break;
                        }
                        Console.WriteLine("> " + riga);
                        Console.WriteLine(host.Run(riga));
                    }
                }
                catch (Host.CrashException e)
                {
                    Console.WriteLine(host.Screen());
                    Console.Error.WriteLine("The app crashed: " + e.InnerException);
                    return 1;
                }
                return host.ExitCode ?? 0;
            }
        }
    }
}
