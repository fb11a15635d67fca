/*
 * Derives units of measure from products; ProdutoServico resolves each Pro_unidade against their
 * Sigla to get IdUnidadeMedida.
 */
using System.Collections.Generic;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        IEnumerable<UnidadeMedida> ObterListaUnidadeMedida(IEnumerable<Produto> produtos);
    }
}
