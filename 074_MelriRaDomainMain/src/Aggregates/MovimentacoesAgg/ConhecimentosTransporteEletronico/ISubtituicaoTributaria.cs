/*
 * Extends IValorCredito with the retained Icms ST amount, its percentage and its calculation base.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface ISubtituicaoTributaria : IValorCredito
    {
        decimal ValorIcmsSTRetido { get; }
        decimal PercentualIcmsSTRetido { get; }
        decimal ValorBaseCalculoIcmsSTRetido { get; }
    }
}
