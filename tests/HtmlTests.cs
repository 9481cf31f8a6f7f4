/*
 * Checks the grouped DropDownList helper: each SelectList in the dictionary becomes an optgroup
 * labelled with its key, after a leading option that carries the option label, and group names,
 * values and texts are HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html.Ext;
using Norvivex.Domain.Models;
using Xunit;

namespace Norvivex.Tests
{
    public class HtmlTests
    {
        /// <summary>
        /// A minimal IViewDataContainer to build the HtmlHelper with; its ViewData is never set.
        /// </summary>
        private class ViewDataContainer : IViewDataContainer
        {
            public ViewDataDictionary ViewData { get; set; }
        }

        [Fact]
        public void DropDownListGroupsTheListsUnderTheLabelOption()
        {
            var lists = new Dictionary<string, SelectList> { { "Formats", ContentTypes.ToSelectList(2) }, { "Intervals", Intervals.ToSelectList() } };

            var html = new HtmlHelper(new ViewContext(), new ViewDataContainer()).DropDownList("report", lists, "Choose", new { @class = "wide" });

            // The expected text ends in a newline, and only the xml option, chosen by
            // ToSelectList(2), is marked selected; Intervals.ToSelectList() with no argument marks
            // none.
            Assert.Equal(string.Join(Environment.NewLine,
                "<select name=\"report\" id=\"report\" class=\"wide\" ><option value=\"00000000-0000-0000-0000-000000000000\">Choose</option>",
                "<optgroup label=\"Formats\">",
                "<option value=\"1\">json</option><option selected=\"true\" value=\"2\">xml</option><option value=\"3\">csv</option><option value=\"4\">quirks</option></optgroup>",
                "<optgroup label=\"Intervals\">",
                "<option value=\"1\">Day</option><option value=\"2\">Week</option><option value=\"3\">Month</option></optgroup>",
                "</select>",
                ""), html.ToString());
        }

        [Fact]
        public void DropDownListEncodesGroupNamesAndItems()
        {
            var lists = new Dictionary<string, SelectList> { { "R&D <1>", new SelectList(new[] { new { Id = "\"a\"", Name = "<b>Tom & Jerry</b>" } }, "Id", "Name") } };

            var html = new HtmlHelper(new ViewContext(), new ViewDataContainer()).DropDownList("report", lists, "Choose", null).ToString();

            // The ampersand and angle brackets of the group key and the quotes of the value are
            // all written as entities.
            Assert.Contains("<optgroup label=\"R&amp;D &lt;1&gt;\">", html);
            Assert.Contains("<option value=\"&quot;a&quot;\">&lt;b&gt;Tom &amp; Jerry&lt;/b&gt;</option>", html);
        }
    }
}
