/*
 * Holds one client row whose lowercase properties carry raw stored values, plus derived properties
 * that normalise them. The person type comes from tipocliente. CPF and CNPJ are exposed only for
 * the matching type and reduced to digits, so a physical person yields an empty Cnpj and a legal
 * person an empty Cpf.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.ServicesNorronor.Objects.Pessoas {
    public class TCliente {
        public int controle { get; set; }
        public string cliente { get; set; }
        public string endereco { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public int codcidade { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public string pais { get; set; }
        public string cep { get; set; }
        public string naturalidade { get; set; }
        public string tipocliente { get; set; }
        public string rg { get; set; }
        public string cpf { get; set; }
        public string cnpj { get; set; }
        public string ie { get; set; }
        public string im { get; set; }
        public string pai { get; set; }
        public string mae { get; set; }
        public string telefone { get; set; }
        public string celular { get; set; }
        public string email { get; set; }
        public string estadocivil { get; set; }
        public string ativo { get; set; }
        public string fantasia { get; set; }
        public DateTime datanascimento { get; set; }
        public string obs { get; set; }
        public decimal limitecredito { get; set; }
        public string nomeconjuge { get; set; }
        public string profissao { get; set; }
        public string empresaquetrabalha { get; set; }
        public string fonetrabalho { get; set; }
        public string numero { get; set; }
        public string sexo { get; set; }
        public string site { get; set; }
        /// <summary>
        /// Null or empty tipocliente gives Nenhum. After lowercasing, only "física" gives Fisica,
        /// and any other non-empty text gives Juridica, so "fisica" without the accent counts as
        /// Juridica.
        /// </summary>
        public TipoPessoa TipoPessoa => !string.IsNullOrEmpty(tipocliente) ? tipocliente.ToLower().Equals("física") ? TipoPessoa.Fisica : TipoPessoa.Juridica : TipoPessoa.Nenhum;
        /// <summary>
        /// Any non-empty IE marks the client as Comercializa, whatever its content.
        /// </summary>
        public TipoClassificacao Classificacao => !string.IsNullOrEmpty(ie) ? TipoClassificacao.Comercializa : TipoClassificacao.Nenhum;
        public string Cpf => TipoPessoa == TipoPessoa.Fisica ? cpf.ApenasNumeros() : string.Empty;
        public string Cnpj => TipoPessoa == TipoPessoa.Juridica ? cnpj.ApenasNumeros() : string.Empty;
        public string Ie => ie.ApenasNumeros();
        public string Rg => rg.ApenasNumeros();
        public string Im => im.ApenasNumeros();
        /// <summary>
        /// Only "sim", compared after lowercasing, counts as active.
        /// </summary>
        public bool Ativo => ativo.ToLower().Equals("sim");

        /// <summary>
        /// Formats as the client name followed by the birth date in day/month/year form.
        /// </summary>
        public override string ToString() => $"{cliente} {datanascimento:dd/MM/yyyy}";
    }
}
