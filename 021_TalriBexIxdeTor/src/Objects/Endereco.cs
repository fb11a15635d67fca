/*
 * Builds an address from raw fields. Each null text field is replaced by a placeholder, and the
 * city and state pair is resolved to a numeric city code by searching the full municipality list.
 * The country code is fixed. Text properties are read-only after construction.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace TalriBex.IxdeTor.Objects
{
    public class Endereco
    {
        public Endereco(string cep, string endereco, string numero, string bairro, string cidade, string estado)
        {
            if (EnderecoValido)
                return;

            // Only null is replaced; an empty string passes through as given.
            Cep = cep == null ? "99999-999" : cep;

            Logradouro = endereco == null ? "Preencher" : endereco;

            Numero = numero == null ? "s/n" : numero;

            Bairro = bairro == null ? "Preencher" : bairro;

            SetarCidade(cidade, estado);
            SetarPais();
        }

        private void SetarCidade(string cidade, string uf)
        {
            // If either the city or the state is missing, CidadeCodigoIbge stays 0.
            if (cidade.IsNull() || uf.IsNull())
                return;

            // Names are compared after lower-casing and removing accents, and the state
            // abbreviation ignores case, so "São Paulo" with "sp" matches "sao paulo" with "SP".
            // The first match wins, and no match leaves the code at 0.
            var municipio = Municipio.ObterTodos().FirstOrDefault(m => m.Nome.ToLower().RemoverAcentos() == cidade.ToLower().RemoverAcentos() && string.Equals(m.Uf.Sigla, uf, System.StringComparison.CurrentCultureIgnoreCase));

            if (municipio == null)
                return;

            CidadeCodigoIbge = municipio.CodigoIbge;
        }

        private void SetarPais()
        {
            PaisCodigoBacen = 1058;
        }

        public string Cep { get; }
        public string Logradouro { get; }
        public string Numero { get; }
        public string Bairro { get; }
        public int CidadeCodigoIbge { get; private set; }
        public int PaisCodigoBacen { get; private set; }

        private bool EnderecoValido => Cep.IsNotNullOrEmpty() && Logradouro.IsNotNullOrEmpty() && Numero.IsNotNullOrEmpty() && Bairro.IsNotNullOrEmpty() && CidadeCodigoIbge > 0;
    }
}
