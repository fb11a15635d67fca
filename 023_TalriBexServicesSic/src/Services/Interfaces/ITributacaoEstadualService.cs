/*
 * Synchronously derives state taxation entries from products; their Produtos lists are what
 * ProdutoServico searches for each product's taxation Id.
 */
using System.Collections.Generic;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        IEnumerable<TributacaoEstadual> ObterListaDeTributacoesEstaduais(IEnumerable<Produto> estoques);
    }
}
