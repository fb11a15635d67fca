/*
 * Exposes the Convenio of a movement as a read-only PessoaHistorico.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using PessoasHistorico;

    public interface IMovimentacaoConvenio
    {
        PessoaHistorico Convenio { get; }
    }
}
