/*
 * Raw salesperson row. PessoaLista turns each one into its own Pessoa and never merges it with
 * another party.
 */
namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Vendedor
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public double ComissaoV { get; set; }
        public double ComissaoP { get; set; }
    }
}
