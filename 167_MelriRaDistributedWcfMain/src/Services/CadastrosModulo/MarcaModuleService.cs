/*
 * Exposes brand records over WCF. Every method forwards to the injected brand application service
 * through a cast to a per-operation interface and returns its result untouched. One method also
 * hands the current user identity to the application layer. Both fields are read-only
 * dependencies, set once on an instance that WCF creates for each call. Because of that, Multiple
 * concurrency leaves no shared mutable state to guard.
 */
namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Security.Permissions;

    using Contracts.CadastrosModulo;
	using Application.Main.Dto.Cadastros.Marcas;

    using Core.Attributes;
    using Core.ErrorHandlers;

    using Infrastructure.Crosscutting.Interfaces;

    using Tools;
    using Application.Core.Contracts.CadastrosModulo;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MarcaModuleService : IMarcaModuleService
    {
        private readonly IMarcaAppService _marcaAppService;
        /// <summary>
        /// Read only by AtualizarDtoComProdutoServicoAsync; the other operations ignore the caller
        /// identity.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MarcaModuleService(IMarcaAppService marcaAppService,IUsuarioIdentity usuarioIdentity)
        {
            this._marcaAppService = marcaAppService;
            this._usuarioIdentity = usuarioIdentity;
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 6, Direito = 2)]
        public async Task<MarcaDto> AdicionarAsync(MarcaDto marcaDto)
        {            
            return (await ((IAdicionarAppService<MarcaDto>)_marcaAppService).Adicionar(marcaDto));
        }

        /// <summary>
        /// No Permissao attribute here, unlike the inactive search, so any caller the class-level
        /// attributes admit can run the active search.
        /// </summary>
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaAtivosAppService)_marcaAppService).PesquisarAtivos(informacao, pagina, tamanho));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 6, Direito = 1)]
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaInativosAppService)_marcaAppService).PesquisarInativos(informacao, pagina, tamanho));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 6, Direito = 3)]
        public async Task<MarcaDto> DesativarAsync(MarcaDto dto)
        {
            return (await ((IDesativarService<MarcaDto>)_marcaAppService).Desativar(dto));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 6, Direito = 3)]
        public async Task<MarcaDto> AtivarAsync(MarcaDto dto) 
        {
            return (await ((IAtivarService<MarcaDto>)_marcaAppService).Ativar(dto));
        }

        /// <summary>
        /// This is the only operation that forwards the caller identity alongside the DTO. If the
        /// service does not implement the interface, the cast throws InvalidCastException before
        /// any await.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 6, Direito = 1)]
        public async Task<MarcaDto> AtualizarDtoComProdutoServicoAsync(MarcaDto dto)
        {
            return (await ((IAtualizarDtoComProdutoServico<MarcaDto>)this._marcaAppService).AtualizarDtoComProdutoServico(dto, this._usuarioIdentity));
        }
    }
}
