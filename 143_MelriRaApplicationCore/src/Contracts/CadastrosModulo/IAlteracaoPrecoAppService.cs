/*
 * Contract for price changes that uses the non-company CRUD, add, update and search contracts,
 * plus a paged search driven by a PesquisaDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAlteracaoPrecoAppService : ICrudAppService<AlteracaoPrecoDto>,
        IAdicionarAppService<AlteracaoPrecoDto>,
        IAtualizarAppService<AlteracaoPrecoDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto);
    }
}
