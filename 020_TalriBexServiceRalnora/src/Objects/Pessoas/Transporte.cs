/*
 * Raw carrier row. Its Cnpj, with special characters stripped, is used to merge it with clients
 * and suppliers. Telefone is stored untrimmed.
 */
namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Transporte
    {
        public string Codigo { get; set; }
        public string Razao_Social { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Cnpj { get; set; }
        public string Ie { get; set; }
        public string Placa { get; set; }
        public string UfV { get; set; }
        public string Rntrc { get; set; }
    }
}
