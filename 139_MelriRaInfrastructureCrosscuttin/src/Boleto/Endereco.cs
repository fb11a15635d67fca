using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto
{
    /// <summary>
    /// An address as the slip prints it and the remittance file writes it.
    /// </summary>
    public class Endereco
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string Email { get; set; }

        public string EnderecoCompleto => string.Join(", ", new[] { Logradouro, Numero, Complemento }.Where(x => !string.IsNullOrWhiteSpace(x)));
    }
}
