/*
 * Fills a postal address from a customer, supplier or carrier record, with one fill method per
 * source. Each fill method returns without changes once the address is already complete, so when
 * several sources are applied in turn the first one that yields a complete address wins. A fill
 * that does run overwrites every field it sets, uses fixed defaults for a missing CEP, a missing
 * number and the country code, and resolves the municipality's IBGE code and state abbreviation
 * from the city name through InformacaoPadrao.Municipios.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class Endereco
    {
        public void SetarEnderecoPrincipalCliente(TCliente cliente)
        {
            // Skip when an earlier source already produced a complete address; otherwise every
            // field below is replaced, even with null values from this record.
            if (EnderecoValido)
                return;

            this.Cep = cliente.cep.IsNotNullOrEmpty() ? cliente.cep : "99999999";
            this.Logradouro = cliente.endereco;
            this.Numero = cliente.numero.IsNotNullOrEmpty() ? cliente.numero : "s/n";
            this.Bairro = cliente.bairro;
            this.Complemento = cliente.complemento;
            this.SetarMunicipio(cliente.cidade, cliente.uf);
            this.PaisCodigoBacen = 1058;
        }

        public void SetarEnderecoPrincipalFornecedor(TFornecedor fornecedor)
        {
            if (EnderecoValido)
                return;

            this.Cep = fornecedor.cep.IsNotNullOrEmpty() ? fornecedor.cep : "99999999";
            this.Logradouro = fornecedor.endereco;
            this.Numero = fornecedor.numero.IsNotNullOrEmpty() ? fornecedor.numero : "s/n";
            this.Bairro = fornecedor.bairro;
            this.Complemento = fornecedor.complemento;
            this.SetarMunicipio(fornecedor.cidade, fornecedor.uf);
            // Unlike the other two sources, a supplier can bring its own country code; a value of
            // zero falls back to 1058.
            this.PaisCodigoBacen = fornecedor.codigopais != 0 ? fornecedor.codigopais : 1058;
        }

        public void SetarEnderecoPrincipalTransporte(TTransportadora transportadora)
        {
            if (EnderecoValido)
                return;

            this.Cep = transportadora.cep.IsNotNullOrEmpty() ? transportadora.cep : "99999999";
            this.Logradouro = transportadora.endereco;
            // Carrier records carry no street number, so the fixed placeholder is always used
            // here.
            this.Numero = "s/n";
            this.Bairro = transportadora.bairro;
            this.SetarMunicipio(transportadora.cidade, transportadora.uf);
            this.PaisCodigoBacen = 1058;
        }

        private void SetarMunicipio(string nomeMunicipio, string sigalUf)
        {
            // Without a city name, MunicipioCodigoIbge and SiglaUf keep their previous values, so
            // EnderecoValido stays false while the code is still 0.
            if (nomeMunicipio.IsNullOrEmpty())
                return;

            var nomeMunicipioFormatado = nomeMunicipio.RemoverAcentos().RemoverEspacosInicioFim().ToUpper();
            var siglaUfFormatada = sigalUf?.ToUpper();

            var municipios = InformacaoPadrao.Municipios[nomeMunicipioFormatado].ToList();
            if (municipios.IsNull() || !municipios.Any())
                return;

            // Prefers the entry whose state (Item2) matches the given UF. If none matches, or the
            // UF is null, it takes the first entry for that name, so a city name shared by several
            // states can resolve to another state.
            var municipio = municipios.FirstOrDefault(m => m.Item2 == siglaUfFormatada) ?? municipios.FirstOrDefault();

            this.MunicipioCodigoIbge = municipio?.Item3 ?? 0;
            this.SiglaUf = municipio?.Item2;
        }

        public string Cep { get; private set; }

        public string Logradouro { get; private set; }

        public string Numero { get; private set; }

        public string Complemento { get; private set; }

        public string Bairro { get; private set; }

        public string SiglaUf { get; set; }

        public int MunicipioCodigoIbge { get; private set; }

        public int PaisCodigoBacen { get; private set; }

        /// <summary>
        /// Complete means CEP, street, number and district are non-empty and an IBGE municipality
        /// code above zero was found; Complemento and SiglaUf are not required.
        /// </summary>
        private bool EnderecoValido =>
            this.Cep.IsNotNullOrEmpty() &&
            this.Logradouro.IsNotNullOrEmpty() &&
            this.Numero.IsNotNullOrEmpty() &&
            this.Bairro.IsNotNullOrEmpty() &&
            this.MunicipioCodigoIbge > 0;
    }
}
