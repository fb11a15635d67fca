/*
 * Holds one accounting entry and renders it as a single delimited text line. An entry starts from
 * Criar with default values: null strings, DateTime.MinValue and zero. It is then filled through
 * the Com methods. Each Com method sets its value on the current instance and then returns a fresh
 * copy made by Build. A chain therefore ends with an object carrying every value set so far, and
 * the instances along the way are left changed as well. ObterLinha relies on the extension methods
 * in Formatos, each of which puts a comma before its field.
 */
using System;


namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.AlterdataContabil.Classes
{
    public class Lancamento : Interfaces.IRegistro
    {
        private Lancamento()
        {
        }

        /// <summary>
        /// Used only by Build, so copies always receive all ten values in this order.
        /// </summary>
        private Lancamento(
            string codigolancamentoautomatico, 
            string codigocontadebito, 
            string codigocontacredito, 
            DateTime datalancamento, 
            decimal valorlancamento, 
            string codigohistorico, 
            string descricaohistorico, 
            string codigocentrocustodebito, 
            string codigocentrocustocredito, 
            string numerodocumento)
        {
            CodigoLancamentoAutomatico = codigolancamentoautomatico;
            CodigoContaDebito = codigocontadebito;
            CodigoContaCredito = codigocontacredito;
            DataLancamento = datalancamento;
            ValorLancamento = valorlancamento;
            CodigoHistorico = codigohistorico;
            DescricaoHistorico = descricaohistorico;
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            NumeroDocumento = numerodocumento;
        }

        public string CodigoLancamentoAutomatico 
        {
            get;
            protected set;
        }

        public string CodigoContaDebito 
        {
            get;
            protected set;
        }

        public string CodigoContaCredito 
        {
            get;
            protected set;
        }

        public DateTime DataLancamento 
        {
            get;
            protected set;
        }

        public decimal ValorLancamento 
        {
            get;
            protected set;
        }

        public string CodigoHistorico 
        {
            get;
            protected set;
        }

        public string DescricaoHistorico 
        {
            get;
            protected set;
        }

        public string CodigoCentroCustoDebito 
        {
            get;
            protected set;
        }

        public string CodigoCentroCustoCredito 
        {
            get;
            protected set;
        }

        public string NumeroDocumento 
        {
            get;
            protected set;
        }

        public static Lancamento Criar()
        {
            return new Lancamento();
        }

        /// <summary>
        /// Copies every property into a new instance; adding a property means adding it here and to
        /// the constructor, or copies will lose it.
        /// </summary>
        protected Lancamento Build()
        {
            return new Lancamento(
                CodigoLancamentoAutomatico, 
                CodigoContaDebito, 
                CodigoContaCredito, 
                DataLancamento, 
                ValorLancamento, 
                CodigoHistorico, 
                DescricaoHistorico, 
                CodigoCentroCustoDebito, 
                CodigoCentroCustoCredito, 
                NumeroDocumento);
        }

        /// <summary>
        /// Same pattern as the other Com methods: assign on this, then return a copy, so no call
        /// ever returns the same object it was called on.
        /// </summary>
        public Lancamento ComCodigoLancamentoAutomatico(string codigolancamentoautomatico) 
        {
            CodigoLancamentoAutomatico = codigolancamentoautomatico;
            return Build();
        }

        public Lancamento ComCodigoContaDebito(string codigocontadebito) 
        {
            CodigoContaDebito = codigocontadebito;
            return Build();
        }

        public Lancamento ComCodigoContaCredito(string codigocontacredito) 
        {
            CodigoContaCredito = codigocontacredito;
            return Build();
        }

        public Lancamento ComDataLancamento(DateTime datalancamento) 
        {
            DataLancamento = datalancamento;
            return Build();
        }

        public Lancamento ComValorLancamento(decimal valorlancamento) 
        {
            ValorLancamento = valorlancamento;
            return Build();
        }

        public Lancamento ComCodigoHistorico(string codigohistorico) 
        {
            CodigoHistorico = codigohistorico;
            return Build();
        }

        public Lancamento ComDescricaoHistorico(string descricaohistorico) 
        {
            DescricaoHistorico = descricaohistorico;
            return Build();
        }

        public Lancamento ComCodigoCentroCustoDebito(string codigocentrocustodebito) 
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }

        public Lancamento ComCodigoCentroCustoCredito(string codigocentrocustocredito) 
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }

        public Lancamento ComNumeroDocumento(string numerodocumento) 
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }

        /// <summary>
        /// The first field is added raw with no comma before it, and the other nine each begin with
        /// the comma added by their formatter, giving ten fields. For example, code "7" followed by
        /// debit "101" gives a line starting "7,101,". Unlike the other fields, the first one does
        /// not go through comma removal.
        /// </summary>
        public string ObterLinha()
        {
            return CodigoLancamentoAutomatico + 
                CodigoContaDebito.FormatarAlfanumerico() + 
                CodigoContaCredito.FormatarAlfanumerico() + 
                DataLancamento.FormatarData() + 
                ValorLancamento.FormatarNumerico() + 
                CodigoHistorico.FormatarAlfanumerico() + 
                DescricaoHistorico.FormatarAlfanumerico() + 
                CodigoCentroCustoDebito.FormatarAlfanumerico() + 
                CodigoCentroCustoCredito.FormatarAlfanumerico() + 
                NumeroDocumento.FormatarAlfanumerico();
        }
    }
}
