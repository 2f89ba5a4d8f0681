// Stand-in for the Windy launcher's installer: installs nothing, only prints the arguments it
// was run with, so the updater's silent run (/S) can be seen.
using System;

namespace Windy.Setup
{
    static class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("installed " + string.Join(" ", args));
        }
    }
}
