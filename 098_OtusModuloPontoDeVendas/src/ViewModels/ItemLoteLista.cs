/*
 * Adds the batch number of the stock entry to the list item, whose base builds and totals the
 * child items.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ItemLoteLista : ItemListaBase
    {
        public ItemLoteLista(IItemEstoqueBase itemEstoque) : base(itemEstoque)
        {
            Numero = HelperObject.To<IItemEstoqueLote>(itemEstoque).Numero;
        }

        public string Numero { get; protected set; }
    }
}
