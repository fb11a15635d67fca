/*
 * Contract for loading stock records and for building products and services from them. Federal
 * taxation, units of measure and groups come pre-grouped as lookups, and state taxations come as a
 * plain list.
 */
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IEstoqueService
    {
        Task<IEnumerable<TEstoque>> ObterListaDeEstoques();

        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(
            ILookup<int, TributacaoFederal> tributacoesFederais, IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, TUnidadeMedida> unidadesMedidas, ILookup<string, TGrupoEstoque> grupos);
    }
}
