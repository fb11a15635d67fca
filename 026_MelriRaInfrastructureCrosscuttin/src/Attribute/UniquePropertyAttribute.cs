using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Asks for a unique MongoDB index on the named field: no two documents of the collection may
    /// hold the same value in it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UniquePropertyAttribute : System.Attribute
    {
        public UniquePropertyAttribute(string campo)
        {
            Campo = campo;
        }

        public string Campo { get; }
    }
}
