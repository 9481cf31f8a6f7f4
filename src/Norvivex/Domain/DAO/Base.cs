/*
 * Holds the LINQ to SQL DataContext for derived data-access classes and disposes it, logging any
 * exception from disposal instead of passing it on.
 */
using System;
using System.Data.Linq;
using Org.Utils;

namespace Norvivex.Domain.DAO
{
    public abstract class Base : IDisposable
    {
        public DataContext Context { get; private set; }

        public void SetContext(DataContext context)
        {
            Context = context;
        }

        public void Dispose()
        {
            try
            {
                // If SetContext was never called, Context is null, and the resulting exception is
                // caught and logged below.
                Context.Dispose();
            }
            catch (Exception ex)
            {
                using (var logger = new Logger())
                    logger.Write(ex, " Norvivex.Domain.DAO :  Base.Dispose()");
            }
        }
    }
}
