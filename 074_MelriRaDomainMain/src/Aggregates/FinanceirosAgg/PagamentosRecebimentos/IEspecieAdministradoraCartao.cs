/*
 * Declares one read-only member, the Pessoa tied to this IEspecieAdministradoraCartao.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using CadastrosAgg.Pessoas;

    public interface IEspecieAdministradoraCartao
    {
        Pessoa Pessoa { get; }
    }
}
