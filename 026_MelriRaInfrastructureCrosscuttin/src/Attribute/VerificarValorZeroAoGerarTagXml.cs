using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// A zero, empty or null value leaves the tag out of the service-invoice file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VerificarValorZeroAoGerarTagXml : System.Attribute
    {
    }
}
