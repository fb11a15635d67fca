/*
 * IBS and CBS amounts to be transferred as credit, read-only.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualTransferenciaCredito
    {
        decimal ValorIbsASerTransferido { get; }

        decimal ValorCbsASerTransferido { get; }
    }
}
