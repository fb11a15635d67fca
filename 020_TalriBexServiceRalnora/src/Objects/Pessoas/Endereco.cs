/*
 * Builds an address from customer, supplier or carrier fields, writing every field at once and
 * only while the stored address is incomplete. A missing CEP or number becomes a placeholder, and
 * the city name is resolved through a lookup to a municipality code and state.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Endereco
    {
        public string Cep { get; private set; }
        public string Logradouro { get; private set; }
        public string Numero { get; private set; }
        public string Complemento { get; private set; }
        public string Bairro { get; private set; }
        public string SiglaUf { get; set; }
        public int MunicipioCodigoIbge { get; private set; }
        public int PaisCodigoBacen { get; private set; }
        /// <summary>
        /// Complete means CEP, street, number and district are non-empty and a municipality code
        /// was found; Complemento and country are not checked. An incomplete address is fully
        /// overwritten by the next source. For example, a customer with no city keeps code 0, so a
        /// later supplier call replaces every field.
        /// </summary>
        private bool EnderecoValido => Cep.IsNotNullOrEmpty() &&
                                       Logradouro.IsNotNullOrEmpty() &&
                                       Numero.IsNotNullOrEmpty() &&
                                       Bairro.IsNotNullOrEmpty() &&
                                       MunicipioCodigoIbge > 0;

        public void SetarEnderecoPrincipalCliente(Cliente cliente)
        {
            if (EnderecoValido)
                return;

            Cep = cliente.Cep.IsNotNullOrEmpty() ? cliente.Cep : "99999999";
            Logradouro = cliente.Endereco;
            Numero = cliente.Numero.IsNotNullOrEmpty() ? cliente.Numero : "s/n";
            Bairro = cliente.Bairro;
            Complemento = cliente.Complemento;
            SetarMunicipio(cliente.Cidade, cliente.Uf);
            // An empty Pais_Bacen falls back to 1058.
            PaisCodigoBacen = cliente.Pais_Bacen.IsNotNullOrEmpty() ? cliente.Pais_Bacen.ToInt() : 1058;
        }

        public void SetarEnderecoPrincipalFornecedor(Fornecedor fornecedor)
        {
            if (EnderecoValido)
                return;

            Cep = fornecedor.Cep.IsNotNullOrEmpty() ? fornecedor.Cep : "99999999";
            Logradouro = fornecedor.Endereco;
            Numero = fornecedor.Numero.IsNotNullOrEmpty() ? fornecedor.Numero : "s/n";
            Bairro = fornecedor.Bairro;
            Complemento = fornecedor.Complemento;
            SetarMunicipio(fornecedor.Cidade, fornecedor.Uf);
            // Unlike the customer path, a Pais_Bacen with any non-digit also falls back to 1058
            // instead of reaching ToInt.
            PaisCodigoBacen = fornecedor.Pais_Bacen.IsNotNullOrEmpty() && fornecedor.Pais_Bacen.All(char.IsDigit) ? fornecedor.Pais_Bacen.ToInt() : 1058;
        }

        public void SetarEnderecoPrincipalTransporte(Transporte transporte)
        {
            if (EnderecoValido)
                return;

            // Only street, city and state come from the carrier. CEP, number, district and country
            // are fixed values, and Complemento is left untouched.
            Cep = "99999999";
            Logradouro = transporte.Endereco;
            Numero = "s/n";
            Bairro = "Não informado";
            SetarMunicipio(transporte.Cidade, transporte.Uf);
            PaisCodigoBacen = 1058;
        }

        public void SetarEnderecoCobrancaCliente(Cliente cliente)
        {
            if (EnderecoValido)
                return;

            Cep = cliente.Cob_Cep.IsNotNullOrEmpty() ? cliente.Cob_Cep : "99999999";
            Logradouro = cliente.Cob_Endereco;
            Numero = cliente.Cob_Numero.IsNotNullOrEmpty() ? cliente.Cob_Numero : "s/n";
            Bairro = cliente.Cob_Bairro;
            Complemento = cliente.Cob_Complemento;
            SetarMunicipio(cliente.Cob_Cidade, cliente.Cob_Uf);
            // The country still comes from the main Pais_Bacen, since Cliente has no billing
            // country field.
            PaisCodigoBacen = cliente.Pais_Bacen.IsNotNullOrEmpty() ? cliente.Pais_Bacen.ToInt() : 1058;
        }

        /// <summary>
        /// An empty name returns at once and leaves the code unchanged. Otherwise the name is
        /// stripped of accents, trimmed and upper-cased, and the candidates stored under it are
        /// fetched. The entry whose state equals the upper-cased UF wins, or else the first one.
        /// For example, "São Paulo" with "sp" looks up "SAO PAULO" and prefers an "SP" entry.
        /// SiglaUf then takes the matched entry's state.
        /// </summary>
        private void SetarMunicipio(string nomeMunicipio, string sigalUf)
        {
            if (nomeMunicipio.IsNullOrEmpty())
                return;

            string municipioFormatado = nomeMunicipio.RemoverAcentos().RemoverEspacosInicioFim().ToUpper();
            string siglaUfFormatada = sigalUf?.ToUpper();
            var listaMunicipio = InformacaoPadrao.Municipios[municipioFormatado].ToList();
            if (listaMunicipio.IsNull() || !listaMunicipio.Any())
                return;

            Tuple<string, string, int> municipio = listaMunicipio.FirstOrDefault(m => m.Item2 == siglaUfFormatada) ?? listaMunicipio.FirstOrDefault();
            MunicipioCodigoIbge = municipio?.Item3 ?? 0;
            SiglaUf = municipio?.Item2;
        }
    }
}
