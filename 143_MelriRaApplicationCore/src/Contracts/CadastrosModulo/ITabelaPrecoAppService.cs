/*
 * Declares the price-table service contract. It inherits add, update and active and inactive
 * search, and adds item search, lookup and recalculation of selected items, and lookup of an
 * active table by reference. Every member declared here is asynchronous.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ITabelaPrecoAppService : IAdicionarEmpresaAppService<TabelaPrecoDto>, IAtualizarEmpresaAppService<TabelaPrecoDto>,
    IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
        /// <summary>
        /// pagina defaults to 1 and tamanho to 30, so a call that omits both asks for page 1 with
        /// size 30. Being short, both are limited to 32767.
        /// </summary>
        Task<PaginaEntityDto> PesquisarItensTabelaPreco(TabelaPrecoDto tabelaPrecoDto, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);

        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> PesquisarItensSelecionadosTabelaPreco(FiltroTabelaPrecoDto filtroTabelaPrecoDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This method and RecalcularItensSelecionadosTabelaPreco take only the table reference and
        /// no user identity.
        /// </summary>
        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> ObterItensSelecionadosTabelaPreco(string tabelaPrecoReferencia);

        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> RecalcularItensSelecionadosTabelaPreco(string tabelaPrecoReferencia);

        Task<TabelaPrecoDto> ObterAtivaPorReferencia(string referencia);
    }
}
