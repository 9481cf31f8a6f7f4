using System;
using System.Linq;
using Norvivex.Domain.DAO;
using Norvivex.Domain.Service;
using Xunit;

namespace Norvivex.Tests
{
    [Collection("tbl_Row_Data_Main")]
    public class WallboardServiceTests
    {
        // Latest day 2026-12-16: 2 rows; its week from Sunday 2026-12-13: 4 rows; December: 5 rows.
        public WallboardServiceTests()
        {
            using (var dao = new WallBoardDao())
            {
                dao.Context.ExecuteCommand("delete from tbl_Row_Data_Main");
                foreach (var row in new[] {
                    new object[] { new DateTime(2026, 11, 30), 10, 10 },
                    new object[] { new DateTime(2026, 12, 12), 2, 6 },
                    new object[] { new DateTime(2026, 12, 13), 9, 9 },
                    new object[] { new DateTime(2026, 12, 14), 9, 9 },
                    new object[] { new DateTime(2026, 12, 16), 10, 10 },
                    new object[] { new DateTime(2026, 12, 16), 1, 1 } })
                    dao.Context.ExecuteCommand("insert into tbl_Row_Data_Main (feedbackdate, question3, question5) values ({0}, {1}, {2})", row);
            }
        }

        private static string Current(string format)
        {
            using (var service = new WallboardService())
                return service.Current(format);
        }

        [Fact]
        public void CsvHasTheFiguresOfTheLatestDayWeekAndMonth()
        {
            var lines = Current("csv").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal("interval,t3,b3,nps", lines[0]);
            var figures = lines.Skip(1).Select(f => f.Split(',')).ToDictionary(f => f[0], f => f.Skip(1).Select(decimal.Parse).ToArray());
            Assert.Equal(new[] { 50m, 50m, 0m }, figures["day"]);
            Assert.Equal(new[] { 75m, 25m, 50m }, figures["week"]);
            Assert.Equal(new[] { 60m, 40m, 20m }, figures["month"]);
            Assert.Equal(3, figures.Count);
        }
    }
}
