using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// A non-zero value is written as a forced tag of the service-invoice file; a zero leaves it out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VerificarValorZeroAoForcarGeracaoTagXml : System.Attribute
    {
    }
}
