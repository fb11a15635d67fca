/*
 * Holds an abstract snapshot of a person's data (name, document, address, client, tax indicators
 * and contacts), along with a deduplicated list of normalized search terms. The protected
 * constructor assigns every field and then feeds the words of the name, the document, the main
 * phone and the main email into that list through AdicionarInformacaoPesquisa. CpfCnpjFormatado
 * uses IsCpf and IsCnpj to pick between the CPF and CNPJ masks. ProcessarDadosPessoa later
 * overwrites some contact fields from another snapshot, but it leaves the search terms untouched.
 */
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public abstract class PessoaHistorico
    {
        #region Propriedades

        /// <summary>
        /// Backing store for the search terms, exposed to readers only through InformacoesPesquisa.
        /// </summary>
        private IList<string> Listainformacoes { get; set; }

        public abstract string DocumentoFormatado { get; }

        public virtual ObjectId PessoaReferencia { get; protected set; }

        public virtual string Nome { get; protected set; }

        /// <summary>
        /// Cpf and CpfCnpj both return Documento as stored, and any formatting happens in
        /// CpfCnpjFormatado.
        /// </summary>
        public virtual string Cpf => this.Documento;

        public virtual string CpfCnpj => this.Documento;

        public virtual Classificacao Classificacao { get; protected set; }

        public virtual EnderecoHistorico EnderecoPrincipal { get; protected set; }

        public virtual ClienteHistorico Cliente { get; protected set; }

        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; protected set; }

        public virtual string Documento { get; protected set; }

        public virtual string Ie { get; protected set; }

        public virtual IndicadorIeDestinatario IndicadorIeDestinatario { get; protected set; }

        public virtual decimal PercentualFunrural { get; protected set; }

        public virtual string CpfCnpjFormatado
        {
            get
            {
                var cpfCnpj = default(ulong);

                if (string.IsNullOrWhiteSpace(this.CpfCnpj) == true)
                    return string.Empty;

                if (this.IsCpf == true)
                {
                    // Converting to ulong drops leading zeros, and the mask pads them back, so
                    // "01234567890" becomes 1234567890 and then "012.345.678-90".
                    cpfCnpj = Convert.ToUInt64(this.CpfCnpj.RemoveCaracteresAlfanumerico());
                    return cpfCnpj.ToString("000\\.000\\.000\\-00");
                }

                // This is reached only when the value is not a CPF, because IsCnpj itself requires
                // IsCpf to be false.
                if (this.IsCnpj == true)
                    return GetStringFormatada(this.CpfCnpj.RemoveCaracteresAlfanumerico());

                // A document that is neither 11 digits nor 14 characters yields an empty string
                // instead of the raw value.
                return string.Empty;
            }
        }

        #region Metodos - Funcionais

        /// <summary>
        /// Splits exactly 14 characters into 2.3.3/4-2 groups, so "12345678000195" becomes
        /// "12.345.678/0001-95", and any other length is returned unchanged.
        /// </summary>
        private static string GetStringFormatada(string strValue)
        {
            if (string.IsNullOrWhiteSpace(strValue) == true ||
                strValue.Length != 14)
                return strValue;

            return string.Format("{0}.{1}.{2}/{3}-{4}", strValue.Substring(0, 2),
                                                        strValue.Substring(2, 3),
                                                        strValue.Substring(5, 3),
                                                        strValue.Substring(8, 4),
                                                        strValue.Substring(12, 2));
        }

        #endregion

        public virtual string TelefonePrincipal { get; protected set; }

        public virtual string TelefoneWhatsApp { get; protected set; }

        public virtual string EmailPrincipal { get; protected set; }

        public virtual string EmailOrcamento { get; protected set; }

        public virtual bool IsCpf => this.CpfCnpj.ApenasNumeros().Length == 11;

        public virtual bool IsCnpj => this.IsCpf == false && this.CpfCnpj.RemoveCaracteresAlfanumerico().Length == 14;

        /// <summary>
        /// The getter returns a list built by ToListEmptyWhenNull, and the setter ignores null so
        /// that existing terms are kept.
        /// </summary>
        public virtual IReadOnlyCollection<string> InformacoesPesquisa
        {
            get
            {
                return this.Listainformacoes.ToListEmptyWhenNull();
            }
            protected set
            {
                if (value.IsNull())
                    return;

                this.Listainformacoes = value.ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Blank input is skipped, and terms are compared after removing diacritics and
        /// lowercasing, so "José" and "jose" are stored once as "jose". The backing list must
        /// already exist.
        /// </summary>
        protected virtual void AdicionarInformacaoPesquisa(string informacao)
        {
            var informacaoPesquisa = default(string);

            if (string.IsNullOrWhiteSpace(informacao))
                return;

            informacaoPesquisa = informacao.RemoveDiacritics().ToLower();

            if (this.Listainformacoes.Any(x => x.Equals(informacaoPesquisa)) == true)
                return;

            this.Listainformacoes.Add(informacaoPesquisa);
        }

        /// <summary>
        /// Reads the input into a list once, and a null or empty sequence adds nothing.
        /// </summary>
        protected virtual void AdicionarInformacaoPesquisa(IEnumerable<string> informacoes)
        {
            var informacoesPesquisa = default(List<string>);

            informacoesPesquisa = informacoes.ToListEmptyWhenNull();

            if (informacoesPesquisa.Any() == false)
                return;

            foreach (var informacaoPesquisa in informacoesPesquisa)
                this.AdicionarInformacaoPesquisa(informacaoPesquisa);
        }

        #endregion

        #region Construtor

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected PessoaHistorico(ObjectId pessoaReferencia, string nome, Classificacao classificacao, EnderecoHistorico enderecoPrincipal, ClienteHistorico cliente, string documento, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, string ie, IndicadorIeDestinatario indicadorIeDestinatario, string telefonePrincipal = null, string emailPrincipal = null, string emailOrcamento = null, string telefoneWhatsApp = null, decimal percentualFunrural = 0)
        {
            // The list must be created before the AdicionarInformacaoPesquisa calls at the end of
            // this constructor, because those calls add to it.
            this.Listainformacoes = new List<string>();

            this.PessoaReferencia = pessoaReferencia;
            this.Nome = nome;
            this.TelefonePrincipal = telefonePrincipal;
            this.EmailPrincipal = emailPrincipal;
            this.EmailOrcamento = emailOrcamento;
            this.TelefoneWhatsApp = telefoneWhatsApp;
            this.Classificacao = classificacao;
            this.EnderecoPrincipal = enderecoPrincipal;
            this.Cliente = cliente;
            this.Documento = documento;
            this.IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            // An inscription containing any letter is stored in upper case, while one with only
            // digits and symbols is kept as given.
            this.Ie = ie.ToStringEmptyWhenNull().ContemAlgumaLetra() ? ie.ToUpper() : ie;
            this.IndicadorIeDestinatario = indicadorIeDestinatario;
            this.PercentualFunrural = percentualFunrural;
            // Split with no arguments breaks the name on whitespace so that each word becomes its
            // own term, and this requires nome to be non-null.
            this.AdicionarInformacaoPesquisa(this.Nome.Split());
            this.AdicionarInformacaoPesquisa(this.Documento.ToStringEmptyWhenNull());
            this.AdicionarInformacaoPesquisa(this.TelefonePrincipal.ToStringEmptyWhenNull());
            this.AdicionarInformacaoPesquisa(this.EmailPrincipal.ToStringEmptyWhenNull());
        }

        /// <summary>
        /// No field is assigned here, so the search-term list stays null until InformacoesPesquisa
        /// is set.
        /// </summary>
        public PessoaHistorico()
        {
        }
        #endregion

        /// <summary>
        /// Null email, name and phone from pessoa become empty strings, and the address reference
        /// is copied as is. The search terms built at construction are not updated, and pessoa must
        /// not be null.
        /// </summary>
        public virtual void ProcessarDadosPessoa(PessoaHistorico pessoa)
        {
            this.EmailPrincipal = pessoa.EmailPrincipal.ToStringEmptyWhenNull();
            this.Nome = pessoa.Nome.ToStringEmptyWhenNull();
            this.TelefonePrincipal = pessoa.TelefonePrincipal.ToStringEmptyWhenNull();
            this.EnderecoPrincipal = pessoa.EnderecoPrincipal;
        }
    }
}
