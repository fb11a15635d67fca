/*
 * Declares async loading of Estoque records and of ProdutoServico records. The second call is
 * built from inputs the caller prepares: federal taxation grouped by int key, units and groups
 * grouped by string key, and a plain sequence of state taxation.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IEstoqueService
    {
        Task<IEnumerable<Estoque>> ObterListaDeEstoques();
        /// <summary>
        /// Callers must load and group all four inputs first. An ILookup returns an empty sequence
        /// for an absent key rather than throwing.
        /// </summary>
        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(ILookup<int, TributacaoFederal> tributacoesFederais
                                                                      , IEnumerable<TributacaoEstadual> tributacoesEstaduais
                                                                      , ILookup<string, Medida> unidadesMedidas
                                                                      , ILookup<string, Grupo> grupos);
    }
}
