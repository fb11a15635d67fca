using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// The value is written as a forced tag of the service-invoice file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForcarGeracaoTagXml : System.Attribute
    {
    }
}
