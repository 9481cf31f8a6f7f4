/*
 * Checks WallboardService.Current end to end. xUnit builds a new instance for each test, so the
 * constructor reseeds tbl_Row_Data_Main every time. Each format test then reads the same day, week
 * and month figures back out of the json, xml, csv or quirks output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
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
                // Each object array is passed as the whole params argument list, so its three
                // values fill {0} to {2}; the earliest row falls outside every interval.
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

        /// <summary>
        /// In every expected row NPS is T3 minus B3 (50-50, 75-25, 60-40); the week's 75 and 25 are
        /// 3 and 1 of its 4 rows, and the month's 60 and 40 are 3 and 2 of its 5.
        /// </summary>
        private static void AssertFigures(Dictionary<string, decimal[]> figures)
        {
            Assert.Equal(new[] { 50m, 50m, 0m }, figures["day"]);
            Assert.Equal(new[] { 75m, 25m, 50m }, figures["week"]);
            Assert.Equal(new[] { 60m, 40m, 20m }, figures["month"]);
            Assert.Equal(3, figures.Count);
        }

        [Fact]
        public void CsvHasTheFiguresOfTheLatestDayWeekAndMonth()
        {
            // Splitting on the newline with empty entries removed drops the trailing blank line,
            // leaving the header and one line per interval.
            var lines = Current("csv").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal("interval,t3,b3,nps", lines[0]);
            AssertFigures(lines.Skip(1).Select(f => f.Split(',')).ToDictionary(f => f[0], f => f.Skip(1).Select(decimal.Parse).ToArray()));
        }

        [Fact]
        public void JsonHasTheFiguresOfEachInterval()
        {
            AssertFigures(JArray.Parse(Current("json")).ToDictionary(f => (string)f["Interval"], f => new[] { (decimal)f["T3"], (decimal)f["B3"], (decimal)f["NPS"] }));
        }

        [Fact]
        public void XmlHasTheFiguresOfEachIntervalAsItsOwnType()
        {
            var rows = XDocument.Parse(Current("xml")).Root.Elements("Wallboard").ToList();

            AssertFigures(rows.ToDictionary(f => (string)f.Element("Interval"), f => new[] { (decimal)f.Element("T3"), (decimal)f.Element("B3"), (decimal)f.Element("NPS") }));
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            // Each row is written as its own subtype under the Wallboard element, so its xsi:type,
            // lowercased, equals its interval.
            Assert.All(rows, f => Assert.Equal((string)f.Element("Interval"), f.Attribute(xsi + "type").Value.ToLower()));
        }

        [Fact]
        public void QuirksListsNpsThenT3ThenB3InDayWeekMonthOrder()
        {
            var html = Current("quirks");

            Assert.StartsWith("<html><head></head><body>", html);
            Assert.EndsWith("</body></html>", html);
            // The page prefix is 25 characters and the suffix 14, so this cuts out the
            // comma-separated figures between them.
            var figures = html.Substring(25, html.Length - 39).Split(',').Select(decimal.Parse);
            Assert.Equal(new[] { 0m, 50m, 20m, 50m, 75m, 60m, 50m, 25m, 40m }, figures);
        }

        [Fact]
        public void AnUnknownFormatGivesAnEmptyString()
        {
            Assert.Equal("", Current("pdf"));
        }
    }
}
