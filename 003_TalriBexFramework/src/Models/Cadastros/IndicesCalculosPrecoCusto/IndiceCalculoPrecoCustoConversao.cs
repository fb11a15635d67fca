/*
 * A data holder for a cost-price calculation index: an id, a description and an integer index,
 * copied unchanged by its single setter and read-only from outside.
 */
namespace TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto
{
    public class IndiceCalculoPrecoCustoConversao
    {
        public void SetarIndiceCalculoPrecoCusto(int id, string descricao, int indice)
        {
            Id = id;
            Descricao = descricao;
            Indice = indice;
        }

        public int Id { get; private set; }
        public string Descricao { get; private set; }
        public int Indice { get; private set; }
    }
}
