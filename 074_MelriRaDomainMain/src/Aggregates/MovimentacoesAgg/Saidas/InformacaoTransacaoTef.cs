/*
 * Holds the card data of one electronic payment for use on fiscal documents and reports. An
 * instance is started empty with Criar and filled through chained Com methods, each of which sets
 * one value and returns the same object. Build then turns that working object into the final
 * instance. Build reads the administrator person set by ComAdministradoraCartao to fill Pessoa,
 * and it looks up a Taxa when none was given. Read-only properties derive totals, the card BIN,
 * descriptions and the NFC-e brand code from the stored values, and ObterPessoa chooses which
 * person a fiscal document should reference.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas {

    /// <summary>
    /// Armazena informações cartão para utilizar no Danfe e outros documentos fiscais.
    /// </summary>
    public class InformacaoTransacaoTef : IInformacaoTransacao {
        /// <summary>
        /// The card administrator person, kept as the raw Pessoa rather than the history snapshot.
        /// Build uses it to derive Pessoa and, when no Taxa was set, the rate. ObterPessoa prefers
        /// it over the document's own person. It is set only by the constructor and
        /// ComAdministradoraCartao.
        /// </summary>
        private Pessoa pessoaAdministradoraCartao;

        /// <summary>
        /// Parameterless constructor reached through Criar, which leaves every value at its default
        /// until the Com methods fill it in.
        /// </summary>
        private InformacaoTransacaoTef() {
        }

        /// <summary>
        /// Full constructor used by Build; it stores every argument as given, including the
        /// Impresso sequence reference. The three card-kind flags default to false.
        /// </summary>
        public InformacaoTransacaoTef(string codigoAutorizacaoTransacao, decimal saque, string rede, string nsu,
            bool debito, decimal desconto, decimal valor, decimal acrescimo,
            PessoaHistorico pessoaHistorico, string numeroCartao, string nomeCliente, string nomeAdministradora,
            int numeroParcelas, IEnumerable<string> impresso, Taxa taxa, Pessoa pessoaAdministradoraCartao,
            bool isCartaoPos = false, bool isValeAlimentacao = false, bool isValeRefeicao = false) {
            this.pessoaAdministradoraCartao = pessoaAdministradoraCartao;
            this.CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            this.Saque = saque;
            this.Rede = rede;
            this.Nsu = nsu;
            this.Debito = debito;
            this.Desconto = desconto;
            this.Valor = valor;
            this.Acrescimo = acrescimo;
            this.Pessoa = pessoaHistorico;
            this.NumeroCartao = numeroCartao;
            this.NomeCliente = nomeCliente;
            this.NomeAdministradora = nomeAdministradora;
            this.NumeroParcelas = numeroParcelas;
            this.Impresso = impresso;
            this.Taxa = taxa;
            this.IsCartaoPos = isCartaoPos;
            this.IsValeAlimentacao = isValeAlimentacao;
            this.IsValeRefeicao = isValeRefeicao;
        }

        /// <summary>
        /// Only Debito picks the code: 4 for debit and 3 otherwise. IsCartaoPos and the vale flags
        /// do not change it.
        /// </summary>
        public virtual int CodigoSat {
            get {
                return this.Debito ? 4 : 3;
            }
        }

        /// <summary>
        /// Reading and writing this value in MongoDB go through StringOrInt32Serializer instead of
        /// the default string serializer.
        /// </summary>
        [BsonSerializer(typeof(StringOrInt32Serializer))]
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }

        /// <summary>
        /// Saque no cartão de débito.
        /// </summary>
        public virtual decimal Saque { get; protected set; }

        public virtual decimal Acrescimo { get; protected set; }

        public virtual string Rede { get; protected set; }

        /// <summary>
        ///     Número Sequencial Único, enviado pelo ECR para o sistema de gerenciamento do hospedeiro e que identifica
        ///     uma transaçâo perante esse hospedeiro
        /// </summary>
        public virtual string Nsu { get; protected set; }

        public virtual bool Debito { get; protected set; }

        /// <summary>
        /// Valor enviado para a máquina do cartão.
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        /// <summary>
        /// Unlike ComValor, this returns the assigned amount rather than the instance, so it cannot
        /// be chained.
        /// </summary>
        public virtual decimal SetarValor(decimal valor) {
            return this.Valor = valor;
        }

        /// <summary>
        /// Discount is subtracted and the other amounts are added, e.g. Valor 100, Desconto 10,
        /// Saque 20, Acrescimo 5 gives 90 + 20 + 5 = 115.
        /// </summary>
        public virtual decimal ValorTotal {
            get {
                return (this.Valor - this.Desconto) + this.Saque + this.Acrescimo;
            }
        }

        public virtual decimal Desconto { get; protected set; }

        public virtual PessoaHistorico Pessoa { get; protected set; }

        public virtual string NumeroCartao { get; protected set; }

        /// <summary>
        /// Takes the first six characters of NumeroCartao through CopiarTexto, so it depends on
        /// NumeroCartao having been set.
        /// </summary>
        public virtual string Bin {
            get {
                return this.NumeroCartao.CopiarTexto(0, 6, true);
            }
        }

        public virtual string NomeCliente { get; protected set; }

        public virtual string NomeAdministradora { get; protected set; }

        public virtual int NumeroParcelas { get; protected set; }

        public virtual IEnumerable<string> Impresso { get; protected set; }

        public virtual Taxa Taxa { get; protected set; }

        /// <summary>
        /// Returns an empty string when Pessoa is null. Otherwise it returns the PessoaReferencia
        /// text produced by ToStringEmptyWhenDefault.
        /// </summary>
        public virtual string AdministradoraReferencia {
            get {
                return this.Pessoa?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty;
            }
        }

        public virtual bool IsCartaoPos { get; protected set; }

        public virtual bool IsValeAlimentacao { get; protected set; }

        public virtual bool IsValeRefeicao { get; protected set; }

        /// <summary>
        /// Criar instância para preenchimento dos dados de definição fluent.
        /// </summary>
        /// <returns>Nova instância a ser preenchida</returns>
        public static InformacaoTransacaoTef Criar() {
            // Starting point of the fluent chain. The returned object is only a working copy until
            // Build creates the final instance from it.
            return new InformacaoTransacaoTef();
        }

        /// <summary>
        /// : Número Sequencial Único atualmente identifica uma transação perante o hospedeiro.
        /// </summary>
        /// <param name="nsu"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComNsu(string nsu) {
            this.Nsu = nsu;
            return this;
        }

        /// <summary>
        /// Rede do hospedeiro
        /// </summary>
        /// <param name="rede"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComRede(string rede) {
            this.Rede = rede;
            return this;
        }

        public virtual InformacaoTransacaoTef ComSaque(decimal saque) {
            this.Saque = saque;
            return this;
        }

        public virtual InformacaoTransacaoTef ComCodigoAutorizacaoTransacao(string codigoAutorizacaoTransacao) {
            this.CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            return this;
        }

        /// <summary>
        /// Define se a transação é crédito ou débito.
        /// </summary>
        /// <param name="debito"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComDebito(bool debito) {
            this.Debito = debito;
            return this;
        }

        /// <summary>
        /// Valor enviado para a máquina do cartão.
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComValor(decimal valor) {
            this.Valor = valor;
            return this;
        }

        public virtual InformacaoTransacaoTef ComAcrescimo(decimal acrescimo) {
            this.Acrescimo = acrescimo;
            return this;
        }

        /// <summary>
        /// Definir o valor do desconto.
        /// </summary>
        /// <param name="desconto"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComDesconto(decimal desconto) {
            this.Desconto = desconto;
            return this;
        }

        /// <summary>
        /// Only stores the raw person. Pessoa and a missing Taxa are derived from it later, in
        /// Build, so the chain must call Build for them to take effect.
        /// </summary>
        public virtual InformacaoTransacaoTef ComAdministradoraCartao(Pessoa pessoa) {
            this.pessoaAdministradoraCartao = pessoa;
            return this;
        }

        public virtual InformacaoTransacaoTef ComNumeroCartao(string numeroCartao) {
            this.NumeroCartao = numeroCartao;
            return this;
        }

        public virtual InformacaoTransacaoTef ComNomeCliente(string nomeCliente) {
            this.NomeCliente = nomeCliente;
            return this;
        }

        public virtual InformacaoTransacaoTef ComNomeAdministradora(string nomeAdministradora) {
            this.NomeAdministradora = nomeAdministradora;
            return this;
        }

        public virtual InformacaoTransacaoTef ComNumeroParcelas(int numeroParcelas) {
            this.NumeroParcelas = numeroParcelas;
            return this;
        }

        public virtual InformacaoTransacaoTef ComTaxa(Taxa taxa) {
            this.Taxa = taxa;
            return this;
        }

        /// <summary>
        ///     A Impressão incorpora uma descrição da impressão feita durrante a transação.
        /// </summary>
        /// <param name="impresso"></param>
        /// <returns></returns>
        public virtual InformacaoTransacaoTef ComImpresso(IEnumerable<string> impresso) {
            // Unlike the constructor, this passes the lines through ToListEmptyWhenNull rather
            // than keeping the caller's sequence reference.
            this.Impresso = impresso.ToListEmptyWhenNull();
            return this;
        }

        public virtual InformacaoTransacaoTef ComIsCartaoPos(bool isCartaoPos) {
            this.IsCartaoPos = isCartaoPos;
            return this;
        }

        public virtual InformacaoTransacaoTef ComIsValeAlimentacao(bool isValeAlimentacao) {
            this.IsValeAlimentacao = isValeAlimentacao;
            return this;
        }

        public virtual InformacaoTransacaoTef ComIsValeRefeicao(bool isValeRefeicao) {
            this.IsValeRefeicao = isValeRefeicao;
            return this;
        }

        /// <summary>
        /// Spaces are removed and the text is lowercased before matching, so "Diners Club" becomes
        /// "dinersclub" (5) and "Rede Compras" becomes "redecompras" (22). The checks run in this
        /// order and the first substring found wins, so the order carries meaning. For example,
        /// "Hiper Card" becomes "hipercard" and returns 7 before the later "hiper" test could give
        /// 17. Any remaining name containing "vr" returns 26. Names that match nothing, including
        /// those without "american" or "amex", return 99.
        /// </summary>
        public virtual int ObterCodigoTipoBandeiraNfce() {
            var rede = this.Rede.LimparTodosOsEspacos().ToLower();
            if (rede.Contains("visa")) {
                return 1;
            }
            if (rede.Contains("master")) {
                return 2;
            }
            if (rede.Contains("sorocred")) {
                return 4;
            }
            if (rede.Contains("dinersclub")) {
                return 5;
            }
            if (rede.Contains("elo")) {
                return 6;
            }
            if (rede.Contains("hipercard")) {
                return 7;
            }
            if (rede.Contains("aura")) {
                return 8;
            }
            if (rede.Contains("cabal")) {
                return 9;
            }
            if (rede.Contains("alelo")) {
                return 10;
            }
            if (rede.Contains("banescard")) {
                return 11;
            }
            if (rede.Contains("calcard")) {
                return 12;
            }
            if (rede.Contains("credz")) {
                return 13;
            }
            if (rede.Contains("discover")) {
                return 14;
            }
            if (rede.Contains("goodcard")) {
                return 15;
            }
            if (rede.Contains("greencard")) {
                return 16;
            }
            if (rede.Contains("hiper")) {
                return 17;
            }
            if (rede.Contains("jcb")) {
                return 18;
            }
            if (rede.Contains("mais")) {
                return 19;
            }
            if (rede.Contains("maxvan")) {
                return 20;
            }
            if (rede.Contains("policard")) {
                return 21;
            }
            if (rede.Contains("redecompras")) {
                return 22;
            }
            if (rede.Contains("sodexo")) {
                return 23;
            }
            if (rede.Contains("valecard")) {
                return 24;
            }
            if (rede.Contains("verocheque")) {
                return 25;
            }
            if (rede.Contains("vr")) {
                return 26;
            }
            if (rede.Contains("ticket")) {
                return 27;
            }
            // This check runs last, so a name that also contains any earlier token returns that
            // token's code instead of 3.
            if (rede.Contains("american") || rede.Contains("amex")) {
                return 3;
            }
            return 99;
        }

        /// <summary>
        /// Informar a entidade de domínio <seealso cref="InformacaoTransacaoTef"/> preenchido.
        /// </summary>
        /// <returns>Entidade de domínio <seealso cref="InformacaoTransacaoTef"/> preenchido.</returns>
        public virtual InformacaoTransacaoTef Build() {
            // Pessoa is assigned on the working object before the new instance is constructed, so
            // the copy receives the administrator's history. Pessoa ends up null when no
            // administrator was set.
            this.Pessoa = this.pessoaAdministradoraCartao?.ObterPessoaHistorico();
            var taxa = this.Taxa;
            if (HelperObject.IsNull(taxa)) {
                HelperObject.ToDo<Juridica>(this.pessoaAdministradoraCartao,
                    juridica => taxa = juridica.AdministradoraCartao.ObterTaxa(this.Rede, this.Debito, this.NumeroParcelas));
            }
            // Returns a new object instead of this, so later Com calls on the working object do
            // not affect the built instance.
            return new InformacaoTransacaoTef(this.CodigoAutorizacaoTransacao, this.Saque, this.Rede, this.Nsu, this.Debito, this.Desconto, this.Valor, this.Acrescimo,
                 this.Pessoa, this.NumeroCartao, this.NomeCliente, this.NomeAdministradora, this.NumeroParcelas, this.Impresso, taxa, this.pessoaAdministradoraCartao, this.IsCartaoPos, this.IsValeAlimentacao, this.IsValeRefeicao);
        }

        /// <summary>
        /// Returns the card administrator when one was set, and otherwise falls back to the person
        /// passed in from the fiscal document.
        /// </summary>
        public virtual Pessoa ObterPessoa(Pessoa pessoaDocumentoFiscal) {
            var pessoaReferencia = this.pessoaAdministradoraCartao ?? pessoaDocumentoFiscal;
            return pessoaReferencia;
        }

        /// <summary>
        /// Depends only on Debito, giving a fixed label that ignores the network name.
        /// </summary>
        public virtual string DescricaoDanfe {
            get {
                return this.Debito ? "Cartão de débito" : "Cartão de crédito";
            }
        }

        /// <summary>
        /// Joins Rede with the card type, e.g. Rede "Visa" with Debito false gives "Visa crédito".
        /// A null Rede formats as empty text, which gives " crédito".
        /// </summary>
        public virtual string DescricaoRelatorio {
            get {
                return this.Debito ? string.Format("{0} débito", this.Rede) : string.Format("{0} crédito", this.Rede);
            }
        }

        public virtual string Tipo => "Cartão";

        /// <summary>
        /// Explicit interface implementation that returns the same value as the public property, so
        /// interface callers see the same code.
        /// </summary>
        string IInformacaoTransacao.CodigoAutorizacaoTransacao => this.CodigoAutorizacaoTransacao;
    }
}
