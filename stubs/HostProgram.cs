// Stand-in for the two host programs that the launcher starts: built as "fifaco", the store
// client, and as "Tormetro18", the game. Each prints its name, its arguments and its working
// directory, then runs until it is closed.
using System;
using System.IO;
using System.Threading;

static class HostProgram
{
    static void Main(string[] args)
    {
        Console.WriteLine("{0} started with arguments [{1}] in {2}", AppDomain.CurrentDomain.FriendlyName, string.Join(" ", args), Directory.GetCurrentDirectory());
        Thread.Sleep(Timeout.Infinite);
    }
}
