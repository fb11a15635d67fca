/*
 * Contract for deriving state taxation entries from stock records; unlike the other loaders, it is
 * synchronous.
 */
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        IEnumerable<TributacaoEstadual> ObterListaDeTributacoesEstaduais(IEnumerable<TEstoque> estoques);
    }
}
