// Stand-in for the game's server programs: starts the routing and game server stand-in on 127.0.0.1
// with the options given, and runs until it is stopped.
using System;
using System.Threading;

public static class Program
{
    const string Usage = "GameServer.exe [--rout-port N] [--game-port N] [--check-url URL] [--notice-url URL] [--ptcl-version N]";

    public static int Main(string[] args)
    {
        GameServer server = new GameServer();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
            case "--rout-port": server.RoutPort = int.Parse(args[i + 1]); break;
            case "--game-port": server.GamePort = int.Parse(args[i + 1]); break;
            // The maintenance page: the client opens it and drops the connection.
            case "--check-url": server.CheckUrl = args[i + 1]; break;
            // The notice page: the client opens it after logging in.
            case "--notice-url": server.NoticeUrl = args[i + 1]; break;
            // The protocol version this server speaks: a client of another version is told to update.
            case "--ptcl-version": server.PtclVersion = uint.Parse(args[i + 1]); break;
            default: Console.WriteLine(Usage); return 1;
            }
        }
        if (args.Length % 2 != 0)
        {
            Console.WriteLine(Usage);
            return 1;
        }
        server.Start();
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
