using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// The code that a PAF-ECF file writes for an enum value (such as T for a taxed item); HelperEnum
    /// reads it back by value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class SiglaPafAttribute : System.Attribute
    {
        public SiglaPafAttribute(string sigla)
        {
            Sigla = sigla;
        }

        public string Sigla { get; }
    }
}
