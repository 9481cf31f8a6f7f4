/*
 * Adds an HtmlHelper DropDownList overload that renders one select element with an optgroup for
 * each dictionary entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;
using Org.Database;
using Org.Utils;
using System.Web;

namespace System.Web.Mvc.Html.Ext
{
    public static class Html
    {
        public static MvcHtmlString DropDownList(this HtmlHelper htmlHelper, string name, Dictionary<string, SelectList> selectList, string optionLabel, object htmlAttributes)
        {
            // The name is written into both the name and id attributes without encoding.
            var out_string = new StringBuilder(string.Format("<select name=\"{0}\" id=\"{0}\" ", name));
            var attr = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            foreach (var attribute in attr)
            {
                // Attribute values are written without HTML encoding.
                out_string.AppendFormat("{0}=\"{1}\" ", attribute.Key, attribute.Value);
            }
            out_string.Append(">");
            // A leading option always comes first, with the empty Guid string as its value and
            // optionLabel, unencoded, as its text.
            out_string.AppendLine(string.Format("<option value=\"{0}\">{1}</option>",System.Guid.Empty.ToString(),optionLabel));
            // Groups follow the dictionary's enumeration order; group labels and option values and
            // texts are HTML-encoded.
            foreach (var sl in selectList)
            {
                out_string.AppendLine(string.Format("<optgroup label=\"{0}\">", WebUtility.HtmlEncode(sl.Key)));
                foreach (var item in sl.Value)
                {
                    // Selected is read from each SelectListItem, so more than one option can be
                    // marked selected.
                    if(item.Selected)
                        out_string.AppendFormat("<option selected=\"true\" value=\"{0}\">{1}</option>",WebUtility.HtmlEncode(item.Value),WebUtility.HtmlEncode(item.Text));
                    else
                        out_string.AppendFormat("<option value=\"{0}\">{1}</option>",WebUtility.HtmlEncode(item.Value),WebUtility.HtmlEncode(item.Text));
                }
                out_string.AppendLine("</optgroup>");
            }
            out_string.AppendLine("</select>");
            return new MvcHtmlString(out_string.ToString());
        }
    }
}
