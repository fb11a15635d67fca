/*
 * Adds to the generic Preco write repository a single setter that switches a boolean mode on the
 * repository instance.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IPrecoRepositoryPafWrite : IRepositoryPafBaseWrite<Preco>
    {
        void SetarAtualizandoPrecoVendaFiliais(bool atualizandoPrecoVendaFiliais);
    }
}
