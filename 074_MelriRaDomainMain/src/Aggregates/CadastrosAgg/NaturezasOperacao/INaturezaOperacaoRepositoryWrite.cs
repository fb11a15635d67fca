/*
 * Write contract that adds or updates NaturezaOperacaoBase entities, outside the generic
 * IRepositoryWrite.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    public interface INaturezaOperacaoRepositoryWrite
    {
        void Add(NaturezaOperacaoBase entity);
        void Update(NaturezaOperacaoBase entity);
    }
}
