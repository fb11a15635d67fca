/*
 * Raw technician row. PessoaLista turns each one into its own Pessoa.
 */
namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class SerTecnico
    {
        public string Codigo { get; set; }
        public string Nome_Tecnico { get; set; }
        public double Comissao { get; set; }
    }
}
