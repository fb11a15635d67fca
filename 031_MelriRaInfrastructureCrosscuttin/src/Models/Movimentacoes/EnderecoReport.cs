/*
 * Holds an address for report printing as seven strings, CEP through UF, all starting empty. An
 * address is built as Criar().ComCEP(...).ComLogradouro(...) and so on. Each Com method sets its
 * field on the receiving instance and returns a new instance from Build carrying all seven values.
 * Because the receiver changes too, an EnderecoReport already held by an EmitenteReport reflects
 * any later Com call made on it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
    public class EnderecoReport
    {
        public string CEP { get; protected set; } = string.Empty;

        public string Logradouro { get; protected set; } = string.Empty;

        public string Numero { get; protected set; } = string.Empty;

        public string Bairro { get; protected set; } = string.Empty;

        public string Complemento { get; protected set; } = string.Empty;

        public string Municipio { get; protected set; } = string.Empty;

        public string UF { get; protected set; } = string.Empty;

        private EnderecoReport()
        {

        }

        private EnderecoReport(string cep, string logradouro, string numero, string bairro, string complemento, string municipio, string uf)
        {
            CEP = cep;
            Logradouro = logradouro;
            Numero = numero;
            Bairro = bairro;
            Complemento = complemento;
            Municipio = municipio;
            UF = uf;
        }

        /// <summary>
        /// Argument order must match the private constructor exactly. All seven parameters are
        /// strings, so a swap would compile and put values into the wrong fields.
        /// </summary>
        protected EnderecoReport Build()
            => new EnderecoReport(CEP, Logradouro, Numero, Bairro, Complemento, Municipio, UF);

        public static EnderecoReport Criar()
            => new EnderecoReport();

        public EnderecoReport ComCEP(string cep)
        {
            CEP = cep;
            return Build();
        }
        public EnderecoReport ComLogradouro(string logradouro)
        {
            Logradouro = logradouro;
            return Build();
        }
        public EnderecoReport ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }
        public EnderecoReport ComBairro(string bairro)
        {
            Bairro = bairro;
            return Build();
        }
        public EnderecoReport ComComplemento(string complemento)
        {
            Complemento = complemento;
            return Build();
        }
        public EnderecoReport ComMunicipio(string municipio)
        {
            Municipio = municipio;
            return Build();
        }
        public EnderecoReport ComUF(string uf)
        {
            UF = uf;
            return Build();
        }
    }
}
