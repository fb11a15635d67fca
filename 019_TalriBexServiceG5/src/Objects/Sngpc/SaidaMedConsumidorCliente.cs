/*
 * Links a consumer outflow to the customer person by PessoaId.
 */
namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class SaidaMedConsumidorCliente
    {
        public int Id { get; set; }

        public int PessoaId { get; set; }
    }
}
