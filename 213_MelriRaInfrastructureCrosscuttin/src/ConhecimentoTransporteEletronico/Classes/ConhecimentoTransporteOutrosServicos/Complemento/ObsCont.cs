/*
 * Empty ObsBase subtype that Compl uses for its ObsCont element list.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento
{
    public class ObsCont : ObsBase
    {
    }
}
