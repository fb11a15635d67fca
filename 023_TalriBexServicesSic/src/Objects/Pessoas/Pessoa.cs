/*
 * Represents a person record and derives its classification from raw text fields. TipoPessoa
 * counts the digits in Cli_cpfcgc, and IsCliente, IsFornecedor, Cpf and Cnpj are all built on that
 * result. Classificacao depends only on whether Cli_ie is empty.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.ServicesSic.Objects.Pessoas
{
    public class Pessoa
    {
        #region [ Propriedades ]

        public int Cli_idinterno { get; set; }
        public string Cli_codigo { get; set; }
        public string Cli_clifor { get; set; }
        public string Cli_nome { get; set; }
        public string Cli_nfantasia { get; set; }
        public string Cli_cpfcgc { get; set; }
        public string Cli_rg { get; set; }
        public string Cli_rgdtemissao { get; set; }
        public string Cli_ie { get; set; }
        public string Cli_cep { get; set; }
        public string Cli_endereco { get; set; }
        public string Cli_endnum { get; set; }
        public int Cli_codmun { get; set; }
        public string Cli_bairro { get; set; }
        public string Cli_uf { get; set; }
        public string Cli_fone { get; set; }
        public string Cli_celular { get; set; }
        public string Cli_fonetrabalho { get; set; }
        public string Cli_email { get; set; }
        public string Cli_observacao { get; set; }
        public DateTime Cli_datanasc { get; set; }
        public decimal Cli_limitecred { get; set; }
        public TipoPessoa TipoPessoa
        {
            get
            {
                var numeros = Cli_cpfcgc.ApenasNumeros();
                if (string.IsNullOrEmpty(numeros)) return TipoPessoa.SEM_CPF_CNPJ;
                // Formatting characters are stripped first. Eleven digits means FISICA, and any
                // other non-empty count, such as 14 or even 9, means JURIDICA.
                return numeros.Length == 11 ? TipoPessoa.FISICA : TipoPessoa.JURIDICA;
            }
        }
        public TipoClassificacao Classificacao
        {
            get
            {
                // Any non-empty Cli_ie, even one without digits, counts as CONTRIBUINTE.
                if (string.IsNullOrEmpty(Cli_ie)) return TipoClassificacao.NAO_CONTRIBUINTE;
                return TipoClassificacao.CONTRIBUINTE;
            }
        }
        /// <summary>
        /// Case-insensitive substring match on Cli_clifor, and persons whose document has no digits
        /// are excluded even when the text matches.
        /// </summary>
        public bool IsCliente => !string.IsNullOrEmpty(Cli_clifor) && Cli_clifor.ToLower().Contains("cliente") && TipoPessoa != TipoPessoa.SEM_CPF_CNPJ;
        /// <summary>
        /// Matches any text containing for, not only a whole word, so a Cli_clifor of
        /// Cliente/Fornecedor makes the person both a client and a match here.
        /// </summary>
        public bool IsFornecedor => !string.IsNullOrEmpty(Cli_clifor) && Cli_clifor.ToLower().Contains("for") && TipoPessoa != TipoPessoa.SEM_CPF_CNPJ;
        /// <summary>
        /// Empty when the person type does not match, so at most one of Cpf and Cnpj is non-empty.
        /// </summary>
        public string Cpf => TipoPessoa == TipoPessoa.FISICA ? Cli_cpfcgc.ApenasNumeros() : string.Empty;
        public string Cnpj => TipoPessoa == TipoPessoa.JURIDICA ? Cli_cpfcgc.ApenasNumeros() : string.Empty;
        public string Ie => Cli_ie.ApenasNumeros();
        public string Rg => Cli_rg.ApenasNumeros();

        #endregion

        #region [ Overrides ]

        public override string ToString()
        {
            // An unset birth date prints as 01/01/0001.
            return $"{Cli_nome} {Cli_datanasc:dd/MM/yyyy}";
        }

        #endregion
    }
}
