/*
 * Builds profile (Perfil) and user (Usuario) domain objects from data fetched through the user
 * application service, and saves them through write repositories. Each object is wrapped with its
 * source Id, and profiles also carry the source user Id. Users are projected against a
 * caller-supplied set of profiles, so their profile links depend on which Perfil objects are
 * passed in. Saving only adds, with no delete or match against stored rows. Each save then records
 * the mapping from new domain Id to source identifier in InformacaoSalva.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Usuarios.Persistents;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using PersistentUsuario = TalriBex.Framework.Models.Persistent<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios.Usuario>;
using Domain = MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using Infrastructure = MelriRa.Infrastructure;
using RepositoryWrite = MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios.Perfil>;
using DataBaseRepositoryRead = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.IPessoaRepositoryRead;

namespace TalriBex.Framework.Services
{
    public class MontarUsuarioService : Interfaces.IMontarUsuarioService
    {
        private readonly IUsuarioAppService _usuarioAppService;

        private readonly DataBaseRepositoryRead _pessoaRepositoryRead;
        private readonly RepositoryWrite _perfilRepositoryWrite;
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Domain.Usuarios.Usuario> _usuarioRepositoryWrite;

        public MontarUsuarioService(IUsuarioAppService usuarioAppService, DataBaseRepositoryRead pessoaRepositoryRead, RepositoryWrite perfilRepositoryWrite, Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Domain.Usuarios.Usuario> usuarioRepositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _perfilRepositoryWrite = perfilRepositoryWrite;
            _usuarioRepositoryWrite = usuarioRepositoryWrite;
            _usuarioAppService = usuarioAppService;
        }

        /// <summary>
        /// Gives InformacaoPadrao the person repository and loads companies into it. Only
        /// MontarListaPerfis calls this, before it fetches anything.
        /// </summary>
        private void InicializarDados()
        {
            Services.Dados.InformacaoPadrao.Init().SetarRepository(_pessoaRepositoryRead)
                .CarregarEmpresas();
        } 

        private Domain.Usuarios.Perfil RetornaObjetoPerfil(Models.Cadastros.Usuarios.PerfilConversao perfilConversao)
        {
            return Projections.Usuarios.PerfilProjection.RetornaObjetoPerfil(perfilConversao);
        }

        /// <summary>
        /// Each fetched PerfilConversao becomes a PersistentPerfil that keeps its source Id and
        /// source user Id beside the projected Perfil.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Models.Cadastros.Usuarios.Persistents.PersistentPerfil<Domain.Usuarios.Perfil>>> MontarListaPerfis()
        {
            InicializarDados();

            var perfis = await _usuarioAppService.ObterListaPerfis();

            IEnumerable<Models.Cadastros.Usuarios.Persistents.PersistentPerfil<Domain.Usuarios.Perfil>> perfisDomain = Enumerable.Empty<Models.Cadastros.Usuarios.Persistents.PersistentPerfil<Domain.Usuarios.Perfil>>();

            // ToList inside the pool task builds the whole list before the await completes, so the
            // returned value is not a deferred query.
            await Task.Factory.StartNew(() =>
            {
                perfisDomain = perfis.Select(MontarPersistentPerfil).ToList();
            });

            return perfisDomain;
        }

        public async Task SalvarListaPerfis(IEnumerable<Models.Cadastros.Usuarios.Persistents.PersistentPerfil<Domain.Usuarios.Perfil>> perfis)
        {
            // An empty list returns early, so nothing is added and nothing is recorded in
            // InformacaoSalva.
            if (!perfis.Any())
                return;

            // Only the domain Perfil objects are stored. The source identifiers stay in the
            // wrappers for the record below.
            await _perfilRepositoryWrite.AddAsync(perfis.Select(p => p.Obj).ToList());

            // Each PerfilDb holds the new domain Id as text, the source profile identifier and the
            // source user identifier.
            Services.Dados.InformacaoSalva.Init()
                .CarregarPerfil(perfis.Select(persistent => new PerfilDb(
                    persistent.Obj.Id.ToString(),
                    persistent.Identificador,
                    persistent.IdentificadorUsuario)).ToList());
        }

        private Domain.Usuarios.Usuario RetornaObjetoUsuario(Models.Cadastros.Usuarios.UsuarioConversao usuarioConversao, IEnumerable<Domain.Usuarios.Perfil> perfisSalvos)
        {
            return Projections.Usuarios.UsuarioProjection.RetornaObjetoUsuario(usuarioConversao, perfisSalvos);
        }

        /// <summary>
        /// perfisSalvos goes unchanged to UsuarioProjection for every user, so each user can only
        /// be tied to profiles in that set.
        /// </summary>
        public async Task<IEnumerable<PersistentUsuario>> MontarListaUsuarios(IEnumerable<Domain.Usuarios.Perfil> perfisSalvos)
        {
            var usuarios = await _usuarioAppService.ObterListaDeUsuarios();

            IEnumerable<PersistentUsuario> usuariosDomain = Enumerable.Empty<PersistentUsuario>();

            // As with profiles, the list is built and materialized on a pool task and awaited
            // before it is returned.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                usuariosDomain = usuarios
                    .Select(usuarioConversao => new PersistentUsuario(usuarioConversao.Id,
                        RetornaObjetoUsuario(usuarioConversao, perfisSalvos))).ToList();
            });
            
            return usuariosDomain;
        }

        public async Task SalvarListaUsuarios(IEnumerable<PersistentUsuario> usuarios)
        {
            // An empty list skips both the add and the InformacaoSalva record.
            if (!usuarios.Any())
                return;

            await _usuarioRepositoryWrite.AddAsync(usuarios.Select(p => p.Obj).ToList());

            // Each UsuarioDb maps the new domain Id (as text) to the source identifier and the
            // user's Nome.
            Services.Dados.InformacaoSalva.Init()
                .CarregarUsuario(usuarios.Select(persistent => new UsuarioDb(
                    persistent.Obj.Id.ToString(),
                    persistent.Identificador,
                    persistent.Obj.Nome)).ToList());
        }

        /// <summary>
        /// The order of arguments is the source profile Id, the source user Id, then the projected
        /// Perfil.
        /// </summary>
        private PersistentPerfil<Domain.Usuarios.Perfil> MontarPersistentPerfil(Models.Cadastros.Usuarios.PerfilConversao perfilConversao) => new PersistentPerfil<Domain.Usuarios.Perfil>(perfilConversao.Id, perfilConversao.IdUsuario, RetornaObjetoPerfil(perfilConversao));
    }
}
