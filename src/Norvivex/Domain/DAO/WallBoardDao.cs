/*
 * Runs one fixed SQL batch through the null-safe query extension and returns its rows as Wallboard
 * objects. The constructor gets a DataContext from Connector and stores it with SetContext, so
 * Dispose in Base later releases it. Failures are logged and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Ext;
using System.Linq;
using Org.Database;
using Norvivex.Domain.Models;
using Org.Utils;

namespace Norvivex.Domain.DAO
{
    public class WallBoardDao : Base
    {
        /// <summary>
        /// The batch builds a CTE over tbl_Row_Data_Main that tags each row with its month
        /// (yyyy.mm), week-start date and day, plus 0/1 flags for t3, b3, nps+ and nps-. It then
        /// keeps only the latest group of each kind, working out percentages. For example, 10 rows
        /// with 6 promoters and 2 detractors give nps (6-2)/10*100 = 40. The interval labels day,
        /// week and month are the discriminator codes on Wallboard.
        /// </summary>
        internal static string BaseQuery =
            "declare @sql varchar(2000)    set @sql = '  with cte as (  \tselect  \tleft(convert(varchar, feedbackdate, 102),7) [month]  " +
            "\t,convert(varchar, dateadd(day, (datepart(weekday, feedbackdate) - 1) * -1  ,feedbackdate), 102) [week]   " +
            "\t,convert(varchar, feedbackdate, 102) [day]  " +
            "\t, case when question3 between 8 and 10 then 1.0 else 0 end [t3]   " +
            "\t, case when question3 between 1 and 3 then 1.0 else 0 end [b3]  " +
            "\t, case when question5 between 9 and 10 then 1.0 else 0 end [nps+]  " +
            "\t, case when question5 between 1 and 6 then 1.0 else 0 end [nps-]  " +
            "\tfrom tbl_Row_Data_Main  )  select [interval], [t3], [b3], [nps] from (   " +
            "select top 1 ''day'' [interval]   ,(sum([t3]) / count(1))* 100 [t3]   ,(sum([b3]) / count(1))* 100 [b3]   ,((sum([nps+])- sum([nps-])) / count(1))* 100 [nps]  from cte group by [day]  order by [day] desc   union   " +
            "select top 1 ''week'' [interval]  ,(sum([t3]) / count(1))* 100 [t3]   ,(sum([b3]) / count(1))* 100 [b3]   ,((sum([nps+])- sum([nps-])) / count(1))* 100 [nps]  from cte group by [week]  order by [week] desc   union   " +
            "select top 1 ''month'' [interval]  ,(sum([t3]) / count(1))* 100 [t3]   ,(sum([b3]) / count(1))* 100 [b3]   ,((sum([nps+])- sum([nps-])) / count(1))* 100 [nps]  from cte group by [month]  order by [month] desc) v '    exec (@sql) ";

        public WallBoardDao()
        {
            SetContext(Connector.GetDataContext());
        }

        public IQueryable<Wallboard> Current()
        {
            IEnumerable<Wallboard> wallboards =null;
            try
            {
                // The single extra argument is not null, so ExecuteQueryNullSafe forwards it
                // unchanged; each row's Interval value picks its Wallboard subclass.
                wallboards = Context.ExecuteQueryNullSafe<Wallboard>(BaseQuery, "");
            }
            catch (Exception ex)
            {
                using (var logger = new Logger())
                    logger.Write(ex, "DRATATIA.Norvivex.DAO : WallBoardDao.Current()");
                throw;
            }
            // AsQueryable wraps the returned sequence, so further query operators run in memory,
            // not as SQL.
            return wallboards.AsQueryable();
        }
    }
}
