/*
 * Declares the product and service operations for mobile clients. Listing is paged by a short
 * page, an int size and a TimeSpan lastTs, with a bool for images. Single items, stock and images
 * are fetched by string reference. Alterar is the only write, taking a ProdutoServicoMobileDto and
 * returning the ProdutoServicoEmpresaMobileDto form.
 */
using System;
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Mobiles;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.IO;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{

    public interface IProdutoServicoMobileAppService
    {
        Task<ApiData<IEnumerable<ProdutoServicoEmpresaMobileDto>>> Obter(short pagina, int tamanho, TimeSpan lastTs, bool comImagens, IUsuarioIdentity usuarioIdentity);
        ApiData<ProdutoServicoEmpresaMobileDto> Obter(string produtoServicoEmpresaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<EstoqueMobileDto>> ObterEstoque(string estoqueReferencia);
        ApiData<string> ObterImagem(string produtoEmpresaReferencia);
        /// <summary>
        /// Unlike ObterImagem, which wraps a string in ApiData, this returns a bare Stream with no
        /// wrapper.
        /// </summary>
        Stream ObterImagemRenderizada(string produtoEmpresaReferencia);
        Task<ApiData<ProdutoServicoEmpresaMobileDto>> Alterar(ProdutoServicoMobileDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
