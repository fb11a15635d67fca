/*
 * Asynchronous build-and-save contract for profiles and users. Profiles are wrapped in
 * PersistentPerfil rather than Persistent, and building users needs plain Perfil values, so
 * profiles must be available before users are assembled.
 */
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Usuarios.Persistents;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarUsuarioService
    {
        Task<IEnumerable<PersistentPerfil<Perfil>>> MontarListaPerfis();
        Task SalvarListaPerfis(IEnumerable<PersistentPerfil<Perfil>> perfis);
        Task<IEnumerable<Persistent<Usuario>>> MontarListaUsuarios(IEnumerable<Perfil> perfis);
        Task SalvarListaUsuarios(IEnumerable<Persistent<Usuario>> usuarios);
    }
}
