using System;

namespace Example
{
    /// <summary>
    /// Arguments, all optional: the controller's address, then the preset's RECEIVERID,
    /// TRANSMITTERID, TYPE and RESETTIME. Reads "NAME VALUE" lines and prints each output that is
    /// set as "NAME VALUE".
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            Site site = new Site(Arg(args, 0, "127.0.0.1"), ushort.Parse(Arg(args, 1, "1")), ushort.Parse(Arg(args, 2, "1")),
                ushort.Parse(Arg(args, 3, "0")), ushort.Parse(Arg(args, 4, "0")), (name, value) => Console.WriteLine("{0} {1}", name, value));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                if (!site.Set(words[0], words.Length > 1 ? words[1] : ""))
                    Console.WriteLine("No input named {0}", words[0]);
            }
        }

        static string Arg(string[] args, int index, string otherwise)
        {
            return args.Length > index ? args[index] : otherwise;
        }
    }
}
