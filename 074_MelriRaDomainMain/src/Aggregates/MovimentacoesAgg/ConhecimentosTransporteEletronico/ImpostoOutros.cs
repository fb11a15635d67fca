/*
 * Adds a base-reduction percentage and a credit value to ImpostoTributado; only this class or
 * subclasses can assign them.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoOutros : ImpostoTributado, IImpostoReducaoBaseCalculo, IValorCredito
    {
        public virtual decimal PercentualReducaoBaseCalculoIcms { get; protected set; }

        public virtual decimal ValorCredito { get; protected set; }

        public ImpostoOutros()
        {
        }
    }
}
