/*
 * Write repository for Perfil that adds a read and an update of a long restriction-version
 * sequence; reading and writing the sequence are separate calls.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public interface IPerfilRepositoryWrite : IRepositoryWrite<Perfil>, IRepositoryBaseWrite<Perfil>
    {
        long ObterSequenciaVersaoRestricao();
        void AtualizarSequenciaVersaoRestricao(long ultimo);
    }
}
