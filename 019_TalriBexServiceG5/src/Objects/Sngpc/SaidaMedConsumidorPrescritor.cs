/*
 * Links a consumer outflow to the prescriber person by PessoaId.
 */
namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class SaidaMedConsumidorPrescritor
    {
        public int Id { get; set; }

        public int PessoaId { get; set; }
    }
}
