/*
 * Gives Pessoa's field names as upper-cased public property names, keeping only those whose
 * IgnoreAttribute lookup IsNull; the list is rebuilt by reflection on each read.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDbf.Utils
{
    public class CampoPessoa
    {
        public static IEnumerable<string> Campos => typeof(Pessoa).GetProperties().Where(p => p.GetCustomAttribute<IgnoreAttribute>().IsNull())
                                                                   .Select(p => p.Name.ToUpper()).ToList();
    }
}
