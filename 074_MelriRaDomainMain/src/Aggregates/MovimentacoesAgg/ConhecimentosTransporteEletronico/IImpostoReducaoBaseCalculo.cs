/*
 * Exposes a single read-only percentage that reduces the Icms calculation base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoReducaoBaseCalculo
    {
        decimal PercentualReducaoBaseCalculoIcms { get; }
    }
}
