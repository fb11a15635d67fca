/*
 * Read-only Icms triple: the calculation base, the tax amount and the percentage applied.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IImpostoTributado
    {
        decimal ValorBaseCalculoIcms { get; }
        decimal ValorIcms { get; }
        decimal PercentualIcms { get; }
    }
}
