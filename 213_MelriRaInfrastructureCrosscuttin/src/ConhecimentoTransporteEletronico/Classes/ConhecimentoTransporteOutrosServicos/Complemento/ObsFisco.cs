/*
 * Empty ObsBase subtype that Compl uses for its ObsFisco element list.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento
{
    public class ObsFisco : ObsBase
    {
    }
}
