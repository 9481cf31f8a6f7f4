using System;
using Norvivex.Domain.Service;

namespace Example
{
    public static class Program
    {
        // Prints the latest day, week and month figures in the format named by the first argument:
        // json, xml, csv or quirks.
        public static void Main(string[] args)
        {
            using (var service = new WallboardService())
                Console.WriteLine(service.Current(args[0]));
        }
    }
}
