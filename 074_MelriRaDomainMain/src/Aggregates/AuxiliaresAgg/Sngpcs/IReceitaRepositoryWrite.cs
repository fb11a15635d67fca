/*
 * Write contract for Receita with one extra parameterless, synchronous call that rebuilds Receita
 * search information.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    public interface IReceitaRepositoryWrite : Infrastructure.Data.Core.Interfaces.IRepositoryWrite<Receita>
    {
        void RecriarInformacoesPesquisaReceita();
    }
}
