/*
 * Builds an address from a Pessoa record or from a dynamic object, filling defaults and resolving
 * a municipality code. The Pessoa path normalizes the city name, looks it up in
 * InformacaoPadrao.Municipios and picks an entry by UF. The dynamic path takes the code directly
 * from its ibge member.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.ServiceDbf.Objects.Pessoas
{
    public class Endereco
    {
        public string Cep { get; }
        public string Logradouro { get; }
        public string Numero { get; }
        public string Bairro { get; }
        public string Complemento { get; }
        public int MunicipioCodigoIbge { get; private set; }
        public int PaisCodigoBacen { get; }

        #region Construtores

        public Endereco(Pessoa pessoa)
        {
            // Empty or null CEP and Numero get fixed defaults, so on this path neither stays
            // empty.
            Cep = pessoa.Cep.IsNotNullOrEmpty() ? pessoa.Cep : "99999999";
            Logradouro = pessoa.Logradouro;
            Numero = pessoa.Numero.IsNotNullOrEmpty() ? pessoa.Numero : "s/n";
            Bairro = pessoa.Bairro;
            Complemento = pessoa.Complemento;
            SetarMunicipio(pessoa.Municipio, pessoa.Uf);
            PaisCodigoBacen = 1058;
        }

        private void SetarMunicipio(string nomeMunicipio, string sigalUf)
        {
            // Accents and edge spaces are removed and both values uppercased, so the lookup and
            // the UF match ignore case and accents.
            var nomeMunicipioFormatado = nomeMunicipio.RemoverAcentos().RemoverEspacosInicioFim().ToUpper();
            var siglaUfFormatada = sigalUf.ToUpper();

            var municipios = InformacaoPadrao.Municipios[nomeMunicipioFormatado].ToList();
            if (municipios.IsNull() || !municipios.Any())
                return;


            // The entry whose Item2 equals the UF wins; if none matches, the first entry is used.
            // Item3 becomes the code, and with no entries MunicipioCodigoIbge stays 0.
            var municipio = municipios.FirstOrDefault(m => m.Item2 == siglaUfFormatada) ?? municipios.FirstOrDefault();
            MunicipioCodigoIbge = municipio?.Item3 ?? 0;
        }

        public Endereco(dynamic endereco)
        {
            Cep = ((string)endereco.cep).RetirarCaracterEspecial();
            Logradouro = endereco.logradouro;
            // Numero is always "s/n" on this path, whatever the source holds.
            Numero = "s/n";
            Bairro = endereco.bairro;
            Complemento = endereco.complemento;
            MunicipioCodigoIbge = endereco.ibge;
            PaisCodigoBacen = 1058;
        }

        #endregion
    }
}
