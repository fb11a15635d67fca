/*
 * Exposes one read-only credit amount, which ISubtituicaoTributaria inherits.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public interface IValorCredito
    {
        decimal ValorCredito { get; }
    }
}
