using System.Runtime.Serialization;

namespace MelriRa.Application.Dtos.Common
{
    /// <summary>
    /// Data contract that the licence service exchanges through ServiceReferenceHabilitacao. No
    /// code here reads or sets its fields, so it holds none.
    /// </summary>
    [DataContract]
    public class SistemasPorRamoDetalhadoDto
    {
    }
}
