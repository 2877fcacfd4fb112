// Stand-in for the updater Soltarel.SoftUpdate.exe: it updates nothing, it only records the
// arguments it was started with in SoftUpdate.args beside it, one a line, and prints them.
using System;
using System.IO;

namespace SoftUpdate
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            File.WriteAllLines(Path.Combine(dir, "SoftUpdate.args"), args);
            Console.WriteLine(string.Join(" ", args));
        }
    }
}
