/*
 * Declares the promotion service contract. It inherits add, update, active and inactive search,
 * reference refresh and product-service update contracts for PromocaoDto, and adds promotional
 * price calculation plus lookups by promotion reference and for mobile paging.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPromocaoAppService : IAdicionarEmpresaAppService<PromocaoDto>, IAtualizarEmpresaAppService<PromocaoDto>,
        IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarEmpresaAppService<PromocaoDto>, IAtualizarDtoComProdutoServico<PromocaoDto>
    {
        Task<IEnumerable<ItemPromocaoDto>> CalcularPrecoPromocional(FiltroPromocaoDto filtroPromocaoDto, IUsuarioIdentity usuarioIdentity);

        PromocaoDto ObterPromocao(string promocaoReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Page number, page size and version all arrive as strings, so any conversion to numbers
        /// happens inside the implementation.
        /// </summary>
        Task<ApiData<IEnumerable<PromocaoDto>>> ObterMobile(string pagina, string tamanho, string versao, IUsuarioIdentity usuarioIdentity);

        PromocaoDto ObterPeriodoPromocao(string promocaoReferencia);
    }
}
