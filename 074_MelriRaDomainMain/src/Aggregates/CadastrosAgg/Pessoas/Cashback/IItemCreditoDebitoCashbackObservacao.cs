/*
 * Declares a contract whose only member is a read-only Observacao string.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public interface IItemCreditoDebitoCashbackObservacao
    {
        string Observacao { get; }
    }
}
