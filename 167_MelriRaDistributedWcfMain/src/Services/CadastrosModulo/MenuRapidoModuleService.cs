/*
 * Exposes MenuRapidoDto maintenance as WCF operations: paged searches, create and update, menu
 * ordering, report lookups, group-complement updates and the Ifood-named menu operations. Every
 * method forwards to IMenuRapidoAppService, and most also pass the per-call IUsuarioIdentity. WCF
 * creates one instance per call. Rights come from PermissaoAttribute demands, mostly on the
 * MenuRapido module. The price update and product deletion instead demand a Backoffice right, and
 * the two report methods carry no demand.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Filiais;
using MelriRa.Application.Main.Dto.PessoasGerencial;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class MenuRapidoModuleService :  IMenuRapidoModuleService
    {
        private readonly IMenuRapidoAppService _menuRapidoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MenuRapidoModuleService(IMenuRapidoAppService menuRapidoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _menuRapidoAppService = menuRapidoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The search text, page number and page size are passed through as given, with the
        /// identity first. Because the paging values are short, neither can exceed 32767.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return  await _menuRapidoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Updating and adding both hand the DTO to the app service with the identity last and
        /// return the DTO it produces.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Alterar)]
        public async Task<MenuRapidoDto> AtualizarAsync(MenuRapidoDto dto)
        {
            return await _menuRapidoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _menuRapidoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Inserir)]
        public async Task<MenuRapidoDto> AdicionarAsync(MenuRapidoDto dto)
        {
            return await _menuRapidoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// This calls PreencherDto on the given DTO, needs only Pesquisar, and sends no identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Pesquisar)]
        public async Task<MenuRapidoDto> AtualizarDtoAsync(MenuRapidoDto dto)
        {
            return await _menuRapidoAppService.PreencherDto(dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Inserir)]
        public async Task<MenuRapidoDto> ObterDtoAsync()
        {
            return await _menuRapidoAppService.ObterDto();
        }
        /// <summary>
        /// Reading the menu order requires Alterar, while saving it through SalvarOrdemMenu
        /// requires Inserir.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Alterar)]
        public IEnumerable<ItemOrdemMenuRapidoDto> ObterOrdemMenu()
        {
            return _menuRapidoAppService.ObterOrdemMenu(_usuarioIdentity);
        }
        /// <summary>
        /// Returns the app-service task without awaiting it, so the caller sees that task's
        /// completion and faults directly. The cardapio reference and identity are forwarded
        /// unchanged.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Alterar)]
        public Task EnviarMenuIfoodAsync(string cardapioReferencia)
        {
            return _menuRapidoAppService.EnviarMenuIfoodAsync(cardapioReferencia, _usuarioIdentity);        
        }

        /// <summary>
        /// Uses the Backoffice right AtualizarPrecosMenuIfood. The second argument is fixed to true
        /// here, so callers cannot choose it.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.Backoffice, Direito = DireitosBackoffice.AtualizarPrecosMenuIfood)]
        public Task AtualizarPrecosMenuIfoodAsync()
        {
            return _menuRapidoAppService.AtualizarPrecosMenuIfoodAsync(_usuarioIdentity, true);
        }

        /// <summary>
        /// Deleting products is gated by the same Backoffice price-update right as
        /// AtualizarPrecosMenuIfoodAsync.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.Backoffice, Direito = DireitosBackoffice.AtualizarPrecosMenuIfood)]
        public async Task ExcluirProdutosIfoodAsync()
        {
            await _menuRapidoAppService.ExcluirProdutosIfoodAsync(_usuarioIdentity);
        }

        /// <summary>
        /// Synchronous: the item sequence goes to the app service together with the identity, and
        /// no result is returned to the client.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Inserir)]
        public void SalvarOrdemMenu(IEnumerable<ItemOrdemMenuRapidoDto> itens)
        {
            _menuRapidoAppService.SalvarOrdemMenu(_usuarioIdentity,itens);
        }

        /// <summary>
        /// This method and ObterGruposMenuRelatorio have no PermissaoAttribute, unlike the other
        /// operations here. Both forward the item reference with the identity.
        /// </summary>
        public async Task<IEnumerable<MenuRapidoRelatorioDto>> ObterMenusRelatorio(string itemReferencia)
        { 
            return await _menuRapidoAppService.ObterMenusRelatorio(itemReferencia,_usuarioIdentity);
        }

        public async Task<IEnumerable<GrupoMenuRapidoRelatorioDto>> ObterGruposMenuRelatorio(string itemReferencia)
        {
            return await _menuRapidoAppService.ObterGruposMenuRelatorio(itemReferencia, _usuarioIdentity);
        }
        /// <summary>
        /// A synchronous lookup of menus by group reference. It requires Alterar and does not pass
        /// the identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Alterar)]
        public IEnumerable<MenuRapidoDto> ObterMenuRapidoPorGrupoMenuReferencia(string grupoMenuReferencia)
        {
            return _menuRapidoAppService.ObterMenuRapidoPorGrupoMenuReferencia(grupoMenuReferencia);
        }

        /// <summary>
        /// Passes the three references in the order received, with the identity last. The call is
        /// synchronous and returns nothing.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.MenuRapido, Direito = Direitos.Alterar)]
        public void AtualizarGrupoComplemento(string menuRapidoReferencia, string itemMenuRapidoReferencia, string grupoMenuRapidoReferencia)
        {
            _menuRapidoAppService.AtualizarGrupoComplemento(menuRapidoReferencia, itemMenuRapidoReferencia, grupoMenuRapidoReferencia, _usuarioIdentity);
        }


    }
}
