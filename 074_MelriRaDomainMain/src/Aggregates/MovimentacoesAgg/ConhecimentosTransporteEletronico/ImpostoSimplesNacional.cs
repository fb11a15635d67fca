/*
 * Tax record with no fields of its own, tagged TipoImposto.SimplesNacional through the base
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoSimplesNacional : ImpostoCte
    {
        public ImpostoSimplesNacional()
            : base(TipoImposto.SimplesNacional)
        {
        }
    }
}
