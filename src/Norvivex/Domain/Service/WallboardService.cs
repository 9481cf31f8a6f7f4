/*
 * Turns the current wallboard rows into a string in the requested format. It creates a
 * WallBoardDao on construction and reads all rows with ToList. It then writes them as XML, JSON,
 * CSV or a bare comma list inside HTML. Dispose passes through to the DAO, which releases its
 * DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Org.Database;
using Org.Utils;
using Norvivex.Domain.DAO;
using Norvivex.Domain.Models;

namespace Norvivex.Domain.Service
{
    public class WallboardService : IDisposable
    {
        private WallBoardDao serviceDA = null; 
        
        public WallboardService()
        {
            serviceDA = new WallBoardDao();   
        }

        public string Current(string format)
        {
            // Every format branch below works on this one in-memory list.
            var result = serviceDA.Current().ToList();
            string output = "";
            // Matching is case-sensitive against the ContentTypes names; any other value returns
            // the empty output.
            switch (format)
            {
                case "xml":
                    output = new XmlData<List<Wallboard>>(result).Serialize();
                    break;
                case "json":
                    output = new JsonData<List<Wallboard>>(result).Serialize();
                    break;
                case "csv":
                    var csv = new StringBuilder();
                    csv.AppendLine("interval,t3,b3,nps");
                    foreach (var item in result)
                        csv.AppendLine(string.Format("{0},{1},{2},{3}", item.Interval, item.T3, item.B3, item.NPS));
                    output = csv.ToString();
                    break;
                case "quirks":
                    var html = new StringBuilder();
                    var nps = new List<decimal>();
                    var t3 = new List<decimal>();
                    var b3 = new List<decimal>();
                    html.Append("<html><head></head><body>");
                    // The join drops rows whose Interval matches no Intervals name, ignoring case.
                    // Ordering by key puts day, week and month in that order.
                    foreach (var item in result.Join(Intervals.Collection
                                    , r => r.Interval.ToLower()
                                    , i => i.Value.ToLower()
                                    , (r, i) => new { r, i })
                                .OrderBy(f => f.i.Key)
                                .Select(f=>f.r))
                    {
                        nps.Add(item.NPS);
                        t3.Add(item.T3);
                        b3.Add(item.B3);
                    }
                    // The result is all NPS values, then T3, then B3, as one comma list. For
                    // example, NPS 40,35,30, T3 60,55,50 and B3 10,12,15 give
                    // 40,35,30,60,55,50,10,12,15.
                    html.Append(string.Join(",", nps.ToArray()) + ",");
                    html.Append(string.Join(",", t3.ToArray()) + ",");
                    html.Append(string.Join(",", b3.ToArray()));
                    html.Append("</body></html>");
                    output = html.ToString();
                    break;
            }
            return output;
        }


        #region IDisposable Members

        public void Dispose()
        {
            serviceDA.Dispose();
        }

        #endregion
    }
}
