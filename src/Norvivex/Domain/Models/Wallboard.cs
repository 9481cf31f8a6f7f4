/*
 * Maps the wallboard query's rows onto Day, Week or Month according to the Interval discriminator,
 * and validates the interval name against Intervals.
 */
using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Serialization;
using Org.Utils;
using Norvivex.Domain.DAO;

namespace Norvivex.Domain.Models
{
    /// <summary>
    /// LINQ to SQL builds the subclass whose Code equals Interval; any other value falls back to
    /// Day because IsDefault is set. XmlInclude lets XmlSerializer write a List&lt;Wallboard&gt;
    /// that holds these subclasses.
    /// </summary>
    [Table(Name = "Wallboard")]
    [InheritanceMapping(Code = "day", Type = typeof(Day), IsDefault = true)]
    [InheritanceMapping(Code = "week", Type = typeof(Week))]
    [InheritanceMapping(Code = "month", Type = typeof(Month))]
    [XmlInclude(typeof(Day)),XmlInclude(typeof(Week)),XmlInclude(typeof(Month))]
    [Serializable]
    public abstract class Wallboard:Base
    {
        [Column(IsDiscriminator=true)]
        public string Interval { get; set; }
        [Column]
        public decimal T3 { get; set; }
        [Column]
        public decimal B3 { get; set; }
        [Column]
        public decimal NPS { get; set; }

        /// <summary>
        /// Errors pile up in the instance's ModelState, so calling this twice on an invalid object
        /// adds the message twice. "WEEK" passes because both sides are lowercased; "year" fails.
        /// </summary>
        public override bool isValid()
        {
            if (string.IsNullOrEmpty(Interval))
                ModelState.AddModelError("Interval", "Report interval cannot be empty");
            else if (!Intervals.Collection.Select(f => f.Value.ToLower()).Contains(Interval.ToLower()))
                ModelState.AddModelError("Interval", "Invalid report interval: " + Interval);

            return ModelState.IsValid;
        }
    }

    /// <summary>
    /// The subclasses add no members; each only supplies a concrete type with a parameterless
    /// constructor for the mapping and serializers.
    /// </summary>
    [Serializable]
    public class Day : Wallboard
    {
        //serialization
        public Day() { }
    }

    [Serializable]
    public class Week : Wallboard
    {
        //serialization
        public Week() { }
    }

    [Serializable]
    public class Month : Wallboard
    {
        //serialization
        public Month() { }
    }
}
