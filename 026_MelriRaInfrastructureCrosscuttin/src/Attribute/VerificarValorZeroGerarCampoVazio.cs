using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// A zero value is written as an empty field of the service-invoice file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VerificarValorZeroGerarCampoVazio : System.Attribute
    {
    }
}
