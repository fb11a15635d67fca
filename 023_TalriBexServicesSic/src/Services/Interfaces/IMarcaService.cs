/*
 * Derives brands from products; ProdutoServico matches their Descricao to Pro_marca to set
 * IdMarca.
 */
using System.Collections.Generic;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IMarcaService
    {
        IEnumerable<Marca> ObterListaMarcas(IEnumerable<Produto> produtos);
    }
}
