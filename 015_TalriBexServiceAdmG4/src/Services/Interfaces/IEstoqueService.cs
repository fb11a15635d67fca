/*
 * Asynchronous contract for stock and product data. The product, grade and row/column loaders
 * accept federal taxation and measurement unit lookups keyed by string, plus custom field
 * definitions, so one set of these tables can be shared across several calls. A parameterless
 * overload loads products and services without taking them.
 */
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IEstoqueService
    {
        Task<IEnumerable<Estoque>> ObterListaDeEstoques();
        Task<IEnumerable<ProdutoEServico>> ObterListaProdutosServicos();
        Task<IEnumerable<ProdutoEServico>> ObterListaProdutosServicos(ILookup<string, TributacaoFederal> tributacoesFederais, ILookup<string, Unidades> unidadesMedidas, IEnumerable<CampoPersonalizado> camposPersonalizados);
        Task<IEnumerable<Grade>> ObterListaGrades(ILookup<string, TributacaoFederal> tributacoesFederais, ILookup<string, Unidades> unidadesMedidas, IEnumerable<CampoPersonalizado> camposPersonalizados);
        Task<IEnumerable<LinhaColuna>> ObterListaLinhasColunas(ILookup<string, TributacaoFederal> tributacoesFederais, ILookup<string, Unidades> unidadesMedidas, IEnumerable<CampoPersonalizado> camposPersonalizados);
    }
}
