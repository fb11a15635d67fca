using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// A zero value leaves the field out of the service-invoice file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VerificarValorZero : System.Attribute
    {
    }
}
