/*
 * Adds the row and column descriptions of a grid-stock entry to the list item, whose base builds
 * and totals the child items.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ItemGradeLista : ItemListaBase
    {
        public ItemGradeLista(IItemEstoqueBase itemEstoqueGrade) : base(itemEstoqueGrade)
        {
            // HelperObject.To is applied to the same source twice, once for the row and once for
            // the column.
            Linha = HelperObject.To<IItemEstoqueGrade>(itemEstoqueGrade).Linha.Descricao;
            Coluna = HelperObject.To<IItemEstoqueGrade>(itemEstoqueGrade).Coluna.Descricao;
        }

        public string Linha { get; protected set; }

        public string Coluna { get; protected set; }
    }
}
