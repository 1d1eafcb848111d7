// Backend stand-in (stubs/): command line `Backend <dataFolder> [port]`; serves until Ctrl+C.
namespace Stubs.Backend;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Backend <dataFolder> [port]");
            return 2;
        }
        var port = args.Length > 1 ? int.Parse(args[1]) : 5080;

        var server = new BackendServer();
        server.Start(args[0], port);
        Console.Error.WriteLine($"backend stand-in on http://127.0.0.1:{port}/ serving {Path.GetFullPath(args[0])}");

        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        stop.Wait();
        server.Stop();
        return 0;
    }
}
