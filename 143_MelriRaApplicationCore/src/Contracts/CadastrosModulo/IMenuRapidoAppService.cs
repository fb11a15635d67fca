/*
 * Declares the quick-menu service contract. It combines company-scoped CRUD with both reference
 * contracts, and covers ordering of menu items, mobile feeds, iFood synchronisation and reports.
 * Mobile endpoints take a version string and wrap results in ApiData. The iFood members are
 * asynchronous and keyed by the caller's identity.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IMenuRapidoAppService : ICrudEmpresaAppService<MenuRapidoDto>, IReferenciaAtualizarAppService<MenuRapidoDto>, IReferenciaAppService<MenuRapidoDto>
    {
        /// <summary>
        /// Pairs with SalvarOrdemMenu: the ItemOrdemMenuRapidoDto list read here is the same shape
        /// written back.
        /// </summary>
        IEnumerable<ItemOrdemMenuRapidoDto> ObterOrdemMenu(IUsuarioIdentity usuarioIdentity);

        void SalvarOrdemMenu(IUsuarioIdentity usuarioIdentity, IEnumerable<ItemOrdemMenuRapidoDto> itens);

        /// <summary>
        /// Each mobile variant takes the client's version string, and its result is wrapped in
        /// ApiData rather than returned bare.
        /// </summary>
        Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> ObterMobile(string versao, IUsuarioIdentity usuarioIdentity);

        Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> ObterMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity);

        Task<ApiData<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>> ObterGruposMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Sends the menu for a given cardapio reference to iFood.
        /// </summary>
        Task EnviarMenuIfoodAsync(string cardapioReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The criarNovos flag defaults to true, so callers that omit it request creation of new
        /// entries as well as price updates.
        /// </summary>
        Task AtualizarPrecosMenuIfoodAsync(IUsuarioIdentity usuarioIdentity, bool criarNovos = true);

        Task ExcluirProdutosIfoodAsync(IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<MenuRapidoRelatorioDto>> ObterMenusRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<GrupoMenuRapidoRelatorioDto>> ObterGruposMenuRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Has no identity parameter, so the lookup is keyed solely by the group reference.
        /// </summary>
        IEnumerable<MenuRapidoDto> ObterMenuRapidoPorGrupoMenuReferencia(string grupoMenuReferencia);
        void AtualizarGrupoComplemento(string menuRapidoReferencia, string itemMenuRapidoReferencia, string grupoMenuRapidoReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
