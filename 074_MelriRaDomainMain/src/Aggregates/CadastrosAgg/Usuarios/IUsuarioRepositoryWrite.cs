/*
 * Write repository for UsuarioBase that also hands out the long fingerprint sequence.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public interface IUsuarioRepositoryWrite : IRepositoryWrite<UsuarioBase>, IRepositoryBaseWrite<UsuarioBase>
    {
        long ObterSequenciaImpressaoDigital();
    }
}
