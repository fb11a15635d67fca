/*
 * Holds a person or company record and derives a tax document and an address completeness check
 * from it. When CNPJ or CPF first validates, Documento clears the other field and caches that
 * success in _documentoValidado. EnderecoValido checks the fields that Endereco cannot default.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using System;

namespace TalriBex.ServiceDbf.Objects.Pessoas
{
    public class Pessoa
    {
        /// <summary>
        /// Documento sets this once either number validates. After that, the getter skips
        /// validation and reads the stored fields.
        /// </summary>
        private bool _documentoValidado = false;

        #region Atributos

        [IgnoreAttribute]
        public TipoCadastroPessoa TipoPessoa { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string NomeResponsavel { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Ie { get; set; }
        public string Rg { get; set; }
        public string Telefone { get; set; }
        public string Celular { get; set; }
        public string Fax { get; set; }
        public string Contato { get; set; }
        public string Email { get; set; }
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Municipio { get; set; }
        public string Uf { get; set; }
        public DateTime DataNascimento { get; set; }
        public string NomePai { get; set; }
        public string NomeMae { get; set; }
        public string Sexo { get; set; }
        public string Conjuge { get; set; }
        public string Apelido { get; set; }
        public string Observacao { get; set; }
        public bool Ativo { get; set; } = true;
        public decimal LimiteDeCredito { get; set; }
        public DateTime DataUltimaCompra { get; set; }
        public DateTime DataUltimaVenda { get; set; }

        #endregion

        #region Props

        [IgnoreAttribute]
        public string Documento
        {
            get
            {
                if (_documentoValidado)
                    return Cnpj.IsNotNullOrEmpty() ? Cnpj : Cpf;

                // Both numbers are stripped of special characters and blanks before validation.
                // CNPJ is tried first, so a record where both are valid keeps only the CNPJ.
                var documentoCnpj = Cnpj.RetirarCaracterEspecial().RemoverEspacosEmBranco();
                var documentoCpf = Cpf.RetirarCaracterEspecial().RemoverEspacosEmBranco();

                if (documentoCnpj.ValidarCnpj())
                {
                    // Reading the property clears Cpf as a side effect, so later reads return
                    // Cnpj.
                    Cpf = string.Empty;
                    _documentoValidado = true;
                    return documentoCnpj;
                }

                if (documentoCpf.ValidarCpf())
                {
                    Cnpj = string.Empty;
                    _documentoValidado = true;
                    return documentoCpf;
                }

                // When neither number validates, the flag stays false and every later read repeats
                // the validation.
                return string.Empty;
            }
        }

        [IgnoreAttribute]
        public bool EnderecoValido
        {
            get
            {
                // Cep and Numero are not required here because Endereco substitutes defaults for
                // them when they are empty.
                return Logradouro.IsNotNullOrEmpty() &&
                       Bairro.IsNotNullOrEmpty() &&
                       Municipio.IsNotNullOrEmpty();
            }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Returns the same instance so the call can be chained after construction.
        /// </summary>
        public Pessoa SetarTipoPessoa(TipoCadastroPessoa tipoPessoa)
        {
            TipoPessoa = tipoPessoa;
            return this;
        }
        #endregion
    }
}
