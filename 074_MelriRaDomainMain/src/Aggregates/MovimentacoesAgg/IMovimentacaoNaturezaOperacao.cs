/*
 * Exposes a movement's INaturezaOperacao through a single read-only property.
 */
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using Itens;

    public interface IMovimentacaoNaturezaOperacao
    {
        INaturezaOperacao NaturezaOperacao { get; }
    }
}
