/*
 * Declares asynchronous lookups of TributacaoFederal records, either the whole list or one derived
 * from a given collection of TEstoque items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<TEstoque> estoques);
    }
}
