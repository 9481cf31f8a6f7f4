/*
 * Checks the report models: interval validation on Day, Week and Month with its error messages
 * kept in ModelState, and the lookups and select lists of ContentTypes and Intervals.
 */
using System.Linq;
using Norvivex.Domain.Models;
using Xunit;

namespace Norvivex.Tests
{
    public class ModelsTests
    {
        private static string Error(Wallboard wallboard)
        {
            // Single also asserts that the Interval key holds exactly one error.
            return wallboard.ModelState["Interval"].Errors.Single().ErrorMessage;
        }

        [Fact]
        public void IsValidTakesOnlyAKnownIntervalIgnoringCase()
        {
            var empty = new Day();
            var unknown = new Week { Interval = "Hour" };

            Assert.False(empty.isValid());
            Assert.Equal("Report interval cannot be empty", Error(empty));
            Assert.False(unknown.isValid());
            Assert.Equal("Invalid report interval: Hour", Error(unknown));
            // The interval is matched regardless of case and of the model's own type, so a Month
            // accepts WEEK.
            Assert.True(new Month { Interval = "WEEK" }.isValid());
        }

        [Fact]
        public void IsValidKeepsTheErrorsOfEarlierCalls()
        {
            var wallboard = new Day { Interval = "Hour" };
            wallboard.isValid();
            wallboard.isValid();
            wallboard.Interval = "Day";

            // The two failing calls left two errors; the valid interval adds none but does not
            // clear them, so the result stays false.
            Assert.False(wallboard.isValid());
            Assert.Equal(2, wallboard.ModelState["Interval"].Errors.Count);
        }

        [Fact]
        public void ContentTypesLookUpAndListTheFormats()
        {
            Assert.Equal(2, ContentTypes.GetKey("XML"));
            // Unknown names give key 0 and unknown keys give null, in both lookups.
            Assert.Equal(0, ContentTypes.GetKey("pdf"));
            Assert.Null(ContentTypes.GetValue(5));
            Assert.Equal("csv", ContentTypes.ToSelectList(3).Single(f => f.Selected).Text);
            Assert.Equal("{}", new ContentTypes().ToString());
        }

        [Fact]
        public void IntervalsLookUpAndListTheIntervals()
        {
            Assert.Equal(3, Intervals.GetKey("month"));
            Assert.Equal(0, Intervals.GetKey("Hour"));
            Assert.Null(Intervals.GetValue(0));
            Assert.Equal("Week", Intervals.ToSelectList(2).Single(f => f.Selected).Text);
            Assert.Equal("{}", new Intervals().ToString());
        }
    }
}
