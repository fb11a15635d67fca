/*
 * Builds the group service from the CRUD and search contracts, plus a product/service update
 * contract typed on SubGrupoDto rather than GrupoDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IGrupoAppService : ICrudAppService<GrupoDto>, IAdicionarAppService<GrupoDto>, IAtualizarAppService<GrupoDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IAtualizarDtoComProdutoServico<SubGrupoDto>
    {
        /// <summary>
        /// pagina defaults to 1 and tamanho to 30, both as Int16. A call that passes only
        /// informacao therefore asks for page 1 with size 30.
        /// </summary>
        Task<PaginaEntityDto> PesquisarSubGrupoAtivos(string informacao, Int16 pagina = 1, Int16 tamanho = 30);
        
    }
}
