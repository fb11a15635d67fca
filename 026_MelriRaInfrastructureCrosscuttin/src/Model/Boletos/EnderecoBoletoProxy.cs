/*
 * Holds a billing address as an immutable IEnderecoBoletoProxy, copying each of the eight
 * constructor arguments into its get-only property without checks.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    public class EnderecoBoletoProxy : IEnderecoBoletoProxy
    {
        /// <summary>
        /// CEP and Numero are strings, so a CEP starting with 0 keeps that zero and a house number
        /// such as 12A fits.
        /// </summary>
        public EnderecoBoletoProxy(string logradouro, string bairro, string municipio, string cep, string complemento, string numero, string uf, string email)
        {
            Logradouro = logradouro;
            Bairro = bairro;
            Municipio = municipio;
            CEP = cep;
            Complemento = complemento;
            Numero = numero;
            UF = uf;
            Email = email;
        }

        public string Logradouro { get; }
        public string Bairro { get; }
        public string Municipio { get; }
        public string CEP { get; }
        public string Complemento { get; }
        public string Numero { get; }
        public string UF { get; }
        public string Email { get; }
    }
}
