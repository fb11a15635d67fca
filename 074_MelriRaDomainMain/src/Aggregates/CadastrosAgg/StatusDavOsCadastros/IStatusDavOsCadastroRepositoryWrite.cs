/*
 * Adds to the generic StatusDavOsCadastro write repository a member that takes a long minimum for
 * a sequence.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros
{
    public interface IStatusDavOsCadastroRepositoryWrite : IRepositoryWrite<StatusDavOsCadastro>
    {
        void GarantirSequenciaMinima(long minimo);
    }
}
