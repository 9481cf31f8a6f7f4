/*
 * Gives models a validation hook and a per-instance error dictionary for it.
 */
using System.Web.Mvc;

namespace Norvivex.Domain.Models
{
    public abstract class Base
    {
        public abstract bool isValid();

        public ModelStateDictionary ModelState = new ModelStateDictionary();
    }
}
