/*
 * Compl.ObsCont entry type; xCampo and xTexto come from ObsBase.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    public class ObsCont : ObsBase
    {
    }
}
