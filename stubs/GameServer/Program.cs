// Stand-in for the game's servers (not rebuilt; a plain stand-in): the console program. It starts the login, gate,
// battle and HTTP(S) sign-in servers from an input file, prints every request, and reads commands from standard input.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        const string Usage =
            "usage: GameServer <input.json>          start the stand-in servers (see stubs/GameServer/README.md)\n" +
            "       GameServer --list                every Message class by (major/minor)\n" +
            "       GameServer --describe <Message>  the fields of a Message class, as a \"fields\" template";

        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "--list")
            {
                Console.Write(MessageCatalog.List());
                foreach (string c in MessageCatalog.Clashes)
                    Console.WriteLine("clash: " + c);
                return 0;
            }
            if (args.Length == 2 && args[0] == "--describe")
            {
                Type t = MessageCatalog.Find(args[1]);
                if (t == null)
                {
                    Console.Error.WriteLine("no Message class \"" + args[1] + "\" (see --list)");
                    return 2;
                }
                Console.WriteLine(MessageCatalog.Describe(t));
                Console.WriteLine(MessageJson.Template(t));
                return 0;
            }
            if (args.Length != 1 || args[0].StartsWith("-", StringComparison.Ordinal))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            Host host;
            try
            {
                host = Host.Start(args[0], Console.Out);
            }
            catch (StartException e)
            {
                Console.Error.WriteLine("the stand-in servers did not start:");
                foreach (string line in e.Errors)
                    Console.Error.WriteLine("  " + line);
                return 1;
            }

            ManualResetEventSlim quit = new ManualResetEventSlim(false);
            // Ctrl+C, SIGINT and SIGTERM all end it the same way.
            Action<PosixSignalContext> stop = ctx =>
            {
                ctx.Cancel = true;
                quit.Set();
            };
            using PosixSignalRegistration onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, stop);
            using PosixSignalRegistration onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop);
            Thread input = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null)
                    {
                        bool goOn;
                        try
                        {
                            goOn = host.Command(line);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("the command failed: " + e);
                            goOn = true;
                        }
                        if (!goOn)
                        {
                            quit.Set();
                            return;
                        }
                    }
                }
                catch (IOException)
                {
                }
                // Standard input closed (e.g. started in the background): keep serving until Ctrl+C or a signal.
            });
            input.IsBackground = true;
            input.Start();
            quit.Wait();
            host.Dispose();
            return 0;
        }
    }
}
