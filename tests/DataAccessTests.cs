/*
 * Exercises the data-access layer against the live tbl_Row_Data_Main table: null binding in the
 * null-safe helpers, a failing query in Current reaching the caller, and Base.Dispose logging its
 * failure rather than throwing it.
 */
using System;
using System.Data.Common;
using System.Data.Ext;
using System.IO;
using System.Linq;
using Norvivex.Domain.DAO;
using Xunit;

namespace Norvivex.Tests
{
    /// <summary>
    /// This xUnit collection keeps these tests from running in parallel with WallboardServiceTests,
    /// which also empties and refills the same table.
    /// </summary>
    [Collection("tbl_Row_Data_Main")]
    public class DataAccessTests
    {
        private class NoContext : Base
        {
        }

        [Fact]
        public void NullArgumentsAreWrittenAsNullAndTheOthersStayBound()
        {
            var day = new DateTime(2026, 12, 14);
            using (var dao = new WallBoardDao())
            {
                dao.Context.ExecuteCommand("delete from tbl_Row_Data_Main");

                Assert.Equal(1, dao.Context.ExecuteCommandNullSafe("insert into tbl_Row_Data_Main (feedbackdate, question3, question5) values ({0}, {1}, {2})", day, null, 7));
                // The null column is matched with "is" and DBNull.Value, so only the row just
                // inserted, the one with question5 7, comes back.
                var question5 = dao.Context.ExecuteQueryNullSafe<int?>("select question5 from tbl_Row_Data_Main where question3 is {0} and feedbackdate = {1}", DBNull.Value, day);
                Assert.Equal(new int?[] { 7 }, question5.ToArray());
            }
        }

        [Fact]
        public void CurrentPassesTheQueryFailureOn()
        {
            using (var dao = new WallBoardDao())
            {
                dao.Context.Connection.ConnectionString = "Host=localhost;Database=norvivex_missing;Username=norvivex;Password=norvivex";

                Assert.ThrowsAny<DbException>(() => dao.Current());
            }
        }

        [Fact]
        public void DisposeLogsAFailureAndDoesNotThrowIt()
        {
            var log = new StringWriter();
            var error = Console.Error;
            // The Logger writes each entry to Console.Error, so redirecting it captures the log;
            // the finally block puts the old writer back even if Dispose throws.
            Console.SetError(log);
            try
            {
                new NoContext().Dispose();
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.Contains("Norvivex.Domain.DAO :  Base.Dispose()", log.ToString());
            Assert.Contains("NullReferenceException", log.ToString());
        }
    }
}
