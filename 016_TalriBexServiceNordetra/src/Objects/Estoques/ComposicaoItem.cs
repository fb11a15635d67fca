/*
 * Immutable pair of a component stock id and the quantity of it used inside a composed item.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class ComposicaoItem
    {
        public ComposicaoItem(int idProduto, decimal quantidade)
        {
            IdProduto = idProduto;
            Quantidade = quantidade;
        }

        public int IdProduto { get; }
        public decimal Quantidade { get; }
    }
}
