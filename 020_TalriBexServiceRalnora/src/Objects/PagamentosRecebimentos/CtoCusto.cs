/*
 * Raw cost-center row from the source, before CentroCustoLista normalizes it.
 */
namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class CtoCusto
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
