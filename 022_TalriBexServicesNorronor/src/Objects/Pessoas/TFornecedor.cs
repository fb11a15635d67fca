/*
 * Supplier record as read from the source data. Lowercase properties hold the raw values, and
 * capitalized computed properties derive the person type and the cleaned documents from them. The
 * presence of cpf alone decides the type: any non-empty cpf makes the supplier a natural person,
 * otherwise it is a legal entity. Cpf and Cnpj each return an empty string when the type doesn't
 * match.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using System;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class TFornecedor
    {
        public int controle { get; set; }

        public string razaosocial { get; set; }

        public string nomefantasia { get; set; }

        public string endereco { get; set; }

        public string bairro { get; set; }

        public int codcidade { get; set; }

        public int codigocidadeibge { get; set; }

        public string cidade { get; set; }

        public int codigopais { get; set; }

        public string uf { get; set; }

        public string cep { get; set; }

        public string rg { get; set; }

        public string cpf { get; set; }

        public string cnpj { get; set; }

        public string ie { get; set; }

        public string im { get; set; }

        public string complemento { get; set; }

        public string telefone { get; set; }

        public string celular { get; set; }

        public string sac { get; set; }

        public string email { get; set; }

        public string site { get; set; }

        public string obs { get; set; }

        public string pais { get; set; }

        public string numero { get; set; }

        public string ativo { get; set; }

        /// <summary>
        /// A supplier with both cpf and cnpj filled is treated as a natural person, and Cnpj then
        /// returns empty.
        /// </summary>
        public TipoPessoa TipoPessoa => string.IsNullOrEmpty(this.cpf) ? TipoPessoa.Juridica : TipoPessoa.Fisica;

        /// <summary>
        /// Same rule as Pessoa.ValidarClassificacao: a non-empty ie gives ConsumidorFinal.
        /// </summary>
        public TipoClassificacao Classificacao => (!string.IsNullOrEmpty(this.ie)) ? TipoClassificacao.ConsumidorFinal : TipoClassificacao.NaoContribuinte;

        public string Cpf => (this.TipoPessoa != TipoPessoa.Fisica) ? string.Empty : this.cpf.ApenasNumeros();

        public string Cnpj => (this.TipoPessoa != TipoPessoa.Juridica) ? string.Empty : this.cnpj.ApenasNumeros();

        public string Ie => this.ie.ApenasNumeros();

        public string Rg => this.rg.ApenasNumeros();

        public string Im => this.im.ApenasNumeros();

        /// <summary>
        /// True only for the text sim in any letter case; every other value means inactive.
        /// </summary>
        public bool Ativo => this.ativo.ToLower().Equals("sim");

        public override string ToString() => $"{this.razaosocial} {this.nomefantasia}";
    }
}
