/*
 * Minimal record: an integer Id and a string Descricao.
 */
namespace TalriBex.ServiceG5.Objects.EspeciesPagamento
{
    public class EspeciePagamento
    {
        public int Id { get; set; }
        public string Descricao { get; set; }

    }
}
