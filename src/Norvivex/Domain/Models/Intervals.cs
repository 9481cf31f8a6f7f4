/*
 * Keeps the fixed list of report intervals (1 Day, 2 Week, 3 Month), built once by the static
 * constructor, with lookups in both directions and SelectList builders. Wallboard.isValid checks
 * names against it, and WallboardService orders the quirks output by its keys.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html.Ext;
using Org.Utils;

namespace Norvivex.Domain.Models
{
    public class Intervals
    {
        public static List<KeyValuePair<int, string>> Collection;
        
        static Intervals()
        {
            Collection = new List<KeyValuePair<int, string>>();
            Collection.AddRange(new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, "Day"),
                new KeyValuePair<int, string>(2, "Week"),
                new KeyValuePair<int, string>(3, "Month")
            });
        }        
                
        public static string GetValue(int Param)
        {
            // An unmatched key returns the Value of a default pair, which is null.
            return Intervals.Collection.Find(f => f.Key == Param).Value;
        }

        public static int GetKey(string Param)
        {
            // The match ignores case, so "week" gives 2; no match gives 0.
            return Intervals.Collection.Find(f => f.Value.ToLower() == Param.ToLower()).Key;
        }

        public static SelectList ToSelectList()
        {
            return new SelectList(Intervals.Collection, "Key", "Value");
        }

        public static SelectList ToSelectList(object selectedValue)
        {
            return new SelectList(Intervals.Collection, "Key", "Value", selectedValue);
        }

        public override string ToString()
        {
            var json = new JsonData<Intervals>(this);
            return json.Serialize();
        }
    }
}
