/*
 * Gives TributacaoEstadual's field names as upper-cased public property names, keeping only those
 * whose IgnoreAttribute lookup IsNull; the list is rebuilt by reflection on each read.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.FrameworkDbf.Objects.TribuacaoEstadual;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDbf.Utils
{
    public class CampoTributacaoEstadual
    {
        public static IEnumerable<string> Campos => typeof(TributacaoEstadual).GetProperties()
                                                                              .Where(p => p.GetCustomAttribute<IgnoreAttribute>().IsNull())
                                                                              .Select(p => p.Name.ToUpper()).ToList();
    }
}
