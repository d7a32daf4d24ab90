// Stand-in for Betha's e-Nota DPS web service: `dotnet run --project stubs/betha_ws -- PORT` serves it
// on http://127.0.0.1:PORT/ until stopped.
using System;
using System.Threading;

namespace betha_ws
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int porta = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (var servidor = new ServidorBetha(porta))
            {
                Console.WriteLine("Betha stand-in listening on " + servidor.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
