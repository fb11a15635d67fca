/*
 * Contract for loading stock items and products or services asynchronously.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IEstoqueService
    {
        Task<IEnumerable<Estoque>> ObterListaDeEstoques();

        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos();

        /// <summary>
        /// This overload takes federal taxes, units and groups as string-keyed lookups and state
        /// taxes as a plain sequence, so callers must build all four before calling.
        /// </summary>
        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(
            ILookup<string, TributacaoFederal> tributacoesFederais, 
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, UnidadeDeMedida> unidadesMedidas,
            ILookup<string, Grupos> grupos);
    }
}
