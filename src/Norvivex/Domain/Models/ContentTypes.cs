/*
 * Keeps a fixed lookup from output format codes to names, filled once by the static constructor.
 * Helpers translate in either direction and build MVC SelectLists bound to each pair's Key and
 * Value. The names match the format strings that WallboardService.Current switches on.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html.Ext;
using Org.Utils;

namespace Norvivex.Domain.Models
{
    public class ContentTypes
    {
        public static List<KeyValuePair<int, string>> Collection;
        
        static ContentTypes()
        {
            Collection = new List<KeyValuePair<int, string>>();
            Collection.AddRange(new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, "json"),
                new KeyValuePair<int, string>(2, "xml"),
                new KeyValuePair<int, string>(3, "csv"),
                new KeyValuePair<int, string>(4, "quirks")
            });
        }        
                
        public static string GetValue(int Param)
        {
            // Find returns a default pair when no key matches, so an unknown code yields null.
            return ContentTypes.Collection.Find(f => f.Key == Param).Value;
        }

        public static int GetKey(string Param)
        {
            // Both sides are lowercased, so "JSON" gives 1; an unknown name yields 0, and a null
            // Param throws.
            return ContentTypes.Collection.Find(f => f.Value.ToLower() == Param.ToLower()).Key;
        }

        public static SelectList ToSelectList()
        {
            return new SelectList(ContentTypes.Collection, "Key", "Value");
        }

        public static SelectList ToSelectList(object selectedValue)
        {
            return new SelectList(ContentTypes.Collection, "Key", "Value", selectedValue);
        }

        public override string ToString()
        {
            var json = new JsonData<ContentTypes>(this);
            return json.Serialize();
        }
    }
}
