/*
 * Carrier record as read from the source data, with the same cpf-based person type and document
 * cleaning as the supplier record. It also holds the vehicle plate and ANTT code that Veiculo
 * copies, and it has no active flag and no street number.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class TTransportadora
    {
        public int controle { get; set; }

        public string nomerazaosocial { get; set; }

        public string endereco { get; set; }

        public int codcidade { get; set; }

        public string cidade { get; set; }

        public string cnpj { get; set; }

        public string ie { get; set; }

        public string telefone { get; set; }

        public string codigoantt { get; set; }

        public string fax { get; set; }

        public string placaveiculo { get; set; }

        public string cpf { get; set; }

        public string cep { get; set; }

        public string uf { get; set; }

        public string bairro { get; set; }

        public int codigocidadeibge { get; set; }

        public string email { get; set; }

        /// <summary>
        /// An empty cpf means legal entity, so only Cnpj can carry the document of such a carrier.
        /// </summary>
        public TipoPessoa TipoPessoa => string.IsNullOrEmpty(this.cpf) ? TipoPessoa.Juridica : TipoPessoa.Fisica;

        public TipoClassificacao Classificacao => (!string.IsNullOrEmpty(this.ie)) ? TipoClassificacao.ConsumidorFinal : TipoClassificacao.NaoContribuinte;

        public string Cpf => (this.TipoPessoa != TipoPessoa.Fisica) ? string.Empty : this.cpf.ApenasNumeros();

        /// <summary>
        /// PessoaLista matches carriers by this value or by Cpf, so a carrier whose document is
        /// empty never becomes a Pessoa.
        /// </summary>
        public string Cnpj => (this.TipoPessoa != TipoPessoa.Juridica) ? string.Empty : this.cnpj.ApenasNumeros();

        public string Ie => this.ie.ApenasNumeros();

        public override string ToString() => $"{this.nomerazaosocial}";
    }
}
