/*
 * Creates or updates a product record from a company product and a menu item, returning the
 * product to use afterwards.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task<Product> SalvarProdutoIfoodAsync(Product produtoIfood, ProdutoServicoEmpresa produto, ItemCardapio itemCardapio)
        {
            // A null produtoIfood is replaced by a newly created one; any other value is updated,
            // both using the item's DescricaoTela.
            if (HelperObject.IsNull(produtoIfood))
            {
                produtoIfood = await CriarProdutoIfoodAsync(produto, itemCardapio.DescricaoTela);
            }
            else
            {
                await AtualizarProdutoIfoodAsync(produtoIfood, produto, itemCardapio.DescricaoTela);
            }

            // Returns the created product when the input was null, otherwise the same instance
            // passed in.
            return produtoIfood;
        }
    }
}
