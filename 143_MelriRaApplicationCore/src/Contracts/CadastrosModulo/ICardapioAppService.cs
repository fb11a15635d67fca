/*
 * Contract for menus per company. It has inherited CRUD, search, update and reference contracts
 * for CardapioDto. It adds menu item ordering, mobile feeds, iFood publishing, price updates and
 * product removal, and a report of menus containing an item.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ICardapioAppService : ICrudEmpresaAppService<CardapioDto>,
        IAdicionarEmpresaAppService<CardapioDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<CardapioDto>,
        IReferenciaAtualizarAppService<CardapioDto>,
        IReferenciaAppService<CardapioDto>
    {
        /// <summary>
        /// Ordering is read and saved per caller identity as a sequence of ItemOrdemCardapioDto.
        /// </summary>
        IEnumerable<ItemOrdemCardapioDto> ObterOrdemCardapio(IUsuarioIdentity usuarioIdentity);

        void SalvarOrdemCardapio(IUsuarioIdentity usuarioIdentity, IEnumerable<ItemOrdemCardapioDto> itens);
        /// <summary>
        /// Both mobile feeds take a version string and wrap their result in ApiData.
        /// </summary>
        Task<ApiData<IEnumerable<CardapioMobileDto>>> ObterMobile(string versao, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<CardapioMobileDto>>> ObterMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity);
        Task EnviarCardapioIfoodAsync(string cardapioReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// criarNovos defaults to true when callers omit it.
        /// </summary>
        Task AtualizarPrecosIfoodAsync(IUsuarioIdentity usuarioIdentity, bool criarNovos = true);
        Task ExcluirProdutosIfoodAsync(IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<CardapioRelatorioDto>> ObterCardapiosRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
