/*
 * Read repository for UsuarioBase: lookup by name or by long fingerprint id, and a map from
 * fingerprint ids to strings.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public interface IUsuarioRepositoryRead : IRepositoryRead<UsuarioBase>
    {
        UsuarioBase PorNome(string nome);

        UsuarioBase PorImpressaoDigitalId(long impressaoDigitalId);

        IDictionary<long, string> ObterUsuariosImpressaoDigital();
    }
}
