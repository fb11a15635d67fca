/*
 * Represents one Siescon accounting entry and renders it as a positional line with no delimiters.
 * Values are set fluently: Criar starts from an empty entry, and each Com method stores its value
 * on the receiver and returns a fresh copy made by Build through the public constructor.
 * ObterLinha cleans and cuts every text field with Siescon Formatos. Most fields then pass through
 * HelperString fill helpers with the same width: '0' via PreencherComCaractereEsquerda for codes
 * and account fields, and ' ' via PreencherComCaractereDireita for descriptive ones.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes
{
    public class Lancamento : IRegistro
    {
        private Lancamento(){ }
        /// <summary>
        /// Unlike the parameterless constructor, this one is public, so an entry can also be made
        /// in one call. Argument order must match Build exactly, since most parameters are strings
        /// and swapping two would still compile.
        /// </summary>
        public Lancamento(string codigoEstabelecimento,
                            DateTime dataLancamento,
                            string tipoContaDebito,
                            string contaDebitoOuCnpjCpfPessoa,
                            string tipoContaCredito,
                            string contaCreditoOuCnpjCpfPessoa,
                            decimal valorLancamento,
                            string historico,
                            string documento,
                            string lancamentoContabil,
                            string lancamentoGerencial,
                            string loteSped,
                            string codigoHistorico)
        {
            this.CodigoEstabelecimento = codigoEstabelecimento;
            this.DataLancamento = dataLancamento;
            this.TipoContaDebito = tipoContaDebito;
            this.ContaDebitoOuCnpjCpfPessoa = contaDebitoOuCnpjCpfPessoa;
            this.TipoContaCredito = tipoContaCredito;
            this.ContaCreditoOuCnpjCpfPessoa = contaCreditoOuCnpjCpfPessoa;
            this.ValorLancamento = valorLancamento;
            this.Historico = historico;
            this.Documento = documento;
            this.LancamentoContabil = lancamentoContabil;
            this.LancamentoGerencial = lancamentoGerencial;
            this.LoteSped = loteSped;
            this.CodigoHistorico = codigoHistorico;
        }

        public string CodigoEstabelecimento { get; protected set; }
        public DateTime DataLancamento { get; protected set; }
        public string TipoContaDebito { get; protected set; }
        /// <summary>
        /// Each account field is cut to 14 characters in ObterLinha and then given '0' fill to 14.
        /// </summary>
        public string ContaDebitoOuCnpjCpfPessoa { get; protected set; }
        public string TipoContaCredito { get; protected set; }
        public string ContaCreditoOuCnpjCpfPessoa { get; protected set; }
        /// <summary>
        /// ValorLancamento uses the three-argument FormatarNumerico: two decimal places, width 13,
        /// and '0' fill with preencherADireita false.
        /// </summary>
        public decimal ValorLancamento { get; protected set; }
        public string Historico { get; protected set; }
        public string Documento { get; protected set; }
        /// <summary>
        /// These two are plain strings, cut to 6 characters in the line. They are not the
        /// QuestorContabil record types of the same names.
        /// </summary>
        public string LancamentoContabil { get; protected set; }
        public string LancamentoGerencial { get; protected set; }
        public string LoteSped { get; protected set; }
        public string CodigoHistorico { get; protected set; }

        /// <summary>
        /// Criar leaves every string null and the date and value at their defaults. ObterLinha
        /// turns the null strings into empty fields before filling.
        /// </summary>
        public static Lancamento Criar()
        {
            return new Lancamento();
        }

        protected Lancamento Build()
        {
            return new Lancamento(this.CodigoEstabelecimento, this.DataLancamento, this.TipoContaDebito, this.ContaDebitoOuCnpjCpfPessoa, this.TipoContaCredito, this.ContaCreditoOuCnpjCpfPessoa, this.ValorLancamento, this.Historico, this.Documento, this.LancamentoContabil, this.LancamentoGerencial, this.LoteSped, this.CodigoHistorico);
        }

        /// <summary>
        /// As with every Com method here, the receiver is changed too. Reusing the object a chain
        /// started from carries earlier values into the next entry.
        /// </summary>
        public Lancamento ComCodigoEstabelecimento(string codigoEstabelecimento)
        {
            this.CodigoEstabelecimento = codigoEstabelecimento;
            return this.Build();
        }
        
        public Lancamento ComDataLancamento(DateTime dataLancamento)
        {
            this.DataLancamento = dataLancamento;
            return this.Build();
        }
        
        public Lancamento ComTipoContaDebito(string tipoContaDebito)
        {
            this.TipoContaDebito = tipoContaDebito;
            return this.Build();
        }
        
        public Lancamento ComContaDebitoOuCnpjCpfPessoa(string contaDebitoOuCnpjCpfPessoa)
        {
            this.ContaDebitoOuCnpjCpfPessoa = contaDebitoOuCnpjCpfPessoa;
            return this.Build();
        }
        
        public Lancamento ComTipoContaCredito(string tipoContaCredito)
        {
            this.TipoContaCredito = tipoContaCredito;
            return this.Build();
        }
        
        public Lancamento ComContaCreditoOuCnpjCpfPessoa(string contaCreditoOuCnpjCpfPessoa)
        {
            this.ContaCreditoOuCnpjCpfPessoa = contaCreditoOuCnpjCpfPessoa;
            return this.Build();
        }
        
        public Lancamento ComValorLancamento(decimal valorlancamento)
        {
            this.ValorLancamento = valorlancamento;
            return this.Build();
        }
        
        public Lancamento ComHistorico(string historico)
        {
            this.Historico = historico;
            return this.Build();
        }
        
        public Lancamento ComDocumento(string documento)
        {
            this.Documento = documento;
            return this.Build();
        }
        
        public Lancamento ComLancamentoContabil(string lancamentoContabil)
        {
            this.LancamentoContabil = lancamentoContabil;
            return this.Build();
        }
        
        public Lancamento ComLancamentoGerencial(string lancamentoGerencial)
        {
            this.LancamentoGerencial = lancamentoGerencial;
            return this.Build();
        }
        
        public Lancamento ComLoteSped(string loteSped)
        {
            this.LoteSped = loteSped;
            return this.Build();
        }
        
        public Lancamento ComCodigoHistorico(string codigoHistorico)
        {
            this.CodigoHistorico = codigoHistorico;
            return this.Build();
        }

        /// <summary>
        /// Formatos here binds to Siescon.Formatos from the enclosing namespace. Each field is cut
        /// first, so it cannot exceed its segment, then filled to that width: CodigoEstabelecimento
        /// 6, the ddMMyyyy date 8, each account 14, the value 13, Historico 1000, Documento 10,
        /// LancamentoContabil, LancamentoGerencial and LoteSped 6 each, and CodigoHistorico 4.
        /// TipoContaDebito and TipoContaCredito get no fill call, so each contributes at most one
        /// character, and none when empty.
        /// </summary>
        public string ObterLinha()
        {
            return HelperString.PreencherComCaractereEsquerda(Formatos.FormatarAlfanumerico(this.CodigoEstabelecimento, 6), 6, '0') +
                 Formatos.FormatarData(this.DataLancamento) +
                 Formatos.FormatarAlfanumerico(this.TipoContaDebito, 1) +
                 HelperString.PreencherComCaractereEsquerda(Formatos.FormatarAlfanumerico(this.ContaDebitoOuCnpjCpfPessoa, 14), 14, '0') +
                 Formatos.FormatarAlfanumerico(this.TipoContaCredito, 1) +
                 HelperString.PreencherComCaractereEsquerda(Formatos.FormatarAlfanumerico(this.ContaCreditoOuCnpjCpfPessoa, 14), 14, '0') +
                 Formatos.FormatarNumerico(this.ValorLancamento, 2, 13) +
                 HelperString.PreencherComCaractereDireita(Formatos.FormatarAlfanumerico(this.Historico, 1000), 1000, ' ') +
                 HelperString.PreencherComCaractereDireita(Formatos.FormatarAlfanumerico(this.Documento, 10), 10, ' ') +
                 HelperString.PreencherComCaractereDireita(Formatos.FormatarAlfanumerico(this.LancamentoContabil, 6), 6, ' ') +
                 HelperString.PreencherComCaractereDireita(Formatos.FormatarAlfanumerico(this.LancamentoGerencial, 6), 6, ' ') +
                 HelperString.PreencherComCaractereDireita(Formatos.FormatarAlfanumerico(this.LoteSped, 6), 6, ' ') +
                 HelperString.PreencherComCaractereEsquerda(Formatos.FormatarAlfanumerico(this.CodigoHistorico, 4), 4, '0')                 
            ;
        }
    }
}
