/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * Starts the stand-in as a proxy on this machine: mono Kaixin001Server.exe <world.xml> <port>.
 */
using System;
using System.IO;
using System.Threading;

namespace Kaixin001Server
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono Kaixin001Server.exe <world.xml> <port>");
                return 2;
            }
            StandInServer server = new StandInServer(new World(File.ReadAllText(args[0])), int.Parse(args[1]));
            server.Start();
            Console.WriteLine("Kaixin001 stand-in on port {0}, world {1}", args[1], args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
