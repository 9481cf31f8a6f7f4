// Stand-in for the maker's Org.Utils.Logger: writes each entry to standard error.
using System;

namespace Org.Utils
{
    public class Logger : IDisposable
    {
        public void Write(Exception ex, string source)
        {
            Console.Error.WriteLine(source + ": " + ex);
        }

        public void Dispose()
        {
        }
    }
}
