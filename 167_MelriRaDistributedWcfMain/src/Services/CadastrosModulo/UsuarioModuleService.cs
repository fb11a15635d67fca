/*
 * Exposes user administration and per-user settings over WCF. Record operations cast the injected
 * user application service to a per-operation interface and await it, while the rest call it
 * directly. Several of those read the caller's name or company id from the injected identity
 * instead of taking them as parameters, so their result depends on who is logged in. Each call
 * gets a new instance, and both fields are only read after construction.
 */
namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    using System;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Contracts.CadastrosModulo;
    using Core.Attributes;
    using Core.ErrorHandlers;
    using Infrastructure.Crosscutting.Interfaces;
    using Tools;
    using Application.Main.Dto.Cadastros.Usuarios;
    using Application.Core.Contracts.CadastrosModulo;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class UsuarioModuleService : IUsuarioModuleService
    {
        /// <summary>
        /// Every operation goes through this one object, so it must implement all the interfaces
        /// cast to below or those calls throw InvalidCastException.
        /// </summary>
        private readonly IUsuarioAppService _usuarioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public UsuarioModuleService(IUsuarioAppService usuarioAppService, IUsuarioIdentity usuarioIdentity)
        {
            this._usuarioAppService = usuarioAppService;
            this._usuarioIdentity = usuarioIdentity;
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 2)]
        public async Task<UsuarioDto> AdicionarAsync(UsuarioDto dto)
        {
            return (await ((IAdicionarAppService<UsuarioDto>)_usuarioAppService).Adicionar(dto));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 3)]
        public async Task<UsuarioDto> AtualizarAsync(UsuarioDto dto)
        {
            return (await ((IAtualizarAppService<UsuarioDto>)_usuarioAppService).Atualizar(dto));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 1)]
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaAtivosAppService)_usuarioAppService).PesquisarAtivos(informacao, pagina, tamanho));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 1)]
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaInativosAppService)_usuarioAppService).PesquisarInativos(informacao, pagina, tamanho));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 1)]
        public async Task<UsuarioDto> AtualizarDtoAsync(UsuarioDto dto)
        {
            return (await ((IReferenciaAtualizarAppService<UsuarioDto>)this._usuarioAppService).PreencherDto(dto));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 1)]
        public Task<Tuple<bool, IEnumerable<ModuloPinadoDto>>> ObterModulosPinados()
        {
            return _usuarioAppService.ObterModulosPinados(_usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Carries no Permissao attribute, unlike ObterModulosPinados, and always writes the pinned
        /// modules of the calling user, never those of another name.
        /// </summary>
        public Task AtualizarModulosPinados(IEnumerable<ModuloPinadoDto> modulos)
        {
            return _usuarioAppService.AtualizarModulosPinados(_usuarioIdentity.NomeUsuario, modulos);
        }

        /// <summary>
        /// Synchronous lookup keyed by the identity's user name; compare ObterUsuarioPeloNome,
        /// which takes any name from the caller.
        /// </summary>
        public UsuarioDto ObterUsuarioLogado()
        {
            return _usuarioAppService.Obter(_usuarioIdentity.NomeUsuario);
        }

        public UsuarioDto ObterUsuarioPeloNome(string nome)
        {
            return this._usuarioAppService.Obter(nome);
        }

        public long ObterSequenciaImpressaoDigital()
        {
            return _usuarioAppService.ObterSequenciaImpressaoDigital();
        }

        /// <summary>
        /// The company id comes from the caller identity, not the request, so only the usuarioId
        /// parameter is client-supplied.
        /// </summary>
        public async Task AutenticarUsuarioDigiWebAsync(string usuarioId)
        {
            await _usuarioAppService.AutenticarUsuarioDigiWebAsync(usuarioId, _usuarioIdentity.IdEmpresa);
        }

        public bool IsDashboardHabilitado()
        {
            return _usuarioAppService.IsDashboardHabilitado();
        }

        public string ObterEnderecoDashboard()
        {
            return _usuarioAppService.ObterEnderecoDashboard();
        }

        public IEnumerable<UsuarioDto> ObterUsuarios()
        {
            return _usuarioAppService.ObterUsuarios();
        }

        /// <summary>
        /// Goes through the same Atualizar path as AtualizarAsync with the whole DTO, but declares
        /// no Permissao attribute of its own.
        /// </summary>
        public async Task<UsuarioDto> AtualizarSenha(UsuarioDto dto)
        {
            return (await ((IAtualizarAppService<UsuarioDto>)_usuarioAppService).Atualizar(dto));
        }

        /// <summary>
        /// Gated by the same Modulo and Direito pair as AtualizarAsync.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 20, Direito = 3)]
        public async Task<UsuarioDto> GerarToken(UsuarioDto dto)
        {
            return (await _usuarioAppService.GerarToken(dto));
        }

        /// <summary>
        /// Awaits and returns the application result unchanged; an empty reference list is passed
        /// through as is.
        /// </summary>
        public async Task<IEnumerable<UsuarioDto>> ObterUsuariosPorPessoaReferencia(IEnumerable<string> colaboradoresReferencia)
        {
            return (await _usuarioAppService.ObterUsuariosPorPessoaReferencia(colaboradoresReferencia));
        }
    }
}
