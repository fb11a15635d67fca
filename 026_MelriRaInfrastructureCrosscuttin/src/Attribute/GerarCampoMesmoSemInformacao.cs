using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// The field is written to the service-invoice file even when it holds no value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GerarCampoMesmoSemInformacao : System.Attribute
    {
    }
}
