/*
 * Builds one DDT record of the fiscal export and renders it as a single text line. Criar gives an
 * instance with defaults: null strings, 0 for Participante and the amounts, and DateTime.MinValue
 * for the four dates. Each Com method stores its value on the current instance and returns a new
 * Ddt that Build copies from all current values. ObterLinha joins the type code with the fourteen
 * fields in constructor order, using Formatos' alphanumeric, integer, numeric and date formatting.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Ddt : IRegistro
    {
        /// <summary>
        /// Private and reached only through Criar; every field keeps its default until a Com method
        /// sets it.
        /// </summary>
        private Ddt()
        { }
        /// <summary>
        /// Used only by Build to make the copy each Com method returns. Parameter order matches the
        /// property order and the column order in ObterLinha.
        /// </summary>
        private Ddt(string estabelecimento, int participante, DateTime dataapuracao, string codigotributofederal, string codigoreceita, decimal valorprincipal, decimal valormulta, decimal valorjuros, DateTime datavencimento, DateTime datapagamento, string observacao, string especiemovimentogeradordarf, string numeromovimentogeradordarf, DateTime dataemissaomovimentogeradordarf)
        {
            Estabelecimento = estabelecimento;
            Participante = participante;
            DataApuracao = dataapuracao;
            CodigoTributoFederal = codigotributofederal;
            CodigoReceita = codigoreceita;
            ValorPrincipal = valorprincipal;
            ValorMulta = valormulta;
            ValorJuros = valorjuros;
            DataVencimento = datavencimento;
            DataPagamento = datapagamento;
            Observacao = observacao;
            EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
            NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
            DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;        
        }
        public string Tipo => "DDT";
        /// <summary>
        /// Setters are protected, so the Com methods are the only public way to change a value.
        /// </summary>
        public string Estabelecimento { get; protected set; }
        public int Participante { get; protected set; }
        public DateTime DataApuracao { get; protected set; }
        public string CodigoTributoFederal { get; protected set; }
        public string CodigoReceita { get; protected set; }
        public decimal ValorPrincipal { get; protected set; }
        public decimal ValorMulta { get; protected set; }
        public decimal ValorJuros { get; protected set; }
        public DateTime DataVencimento { get; protected set; }
        public DateTime DataPagamento { get; protected set; }
        public string Observacao { get; protected set; }
        public string EspecieMovimentoGeradorDarf { get; protected set; }
        public string NumeroMovimentoGeradorDarf { get; protected set; }
        public  DateTime DataEmissaoMovimentoGeradorDarf { get; protected set; }
        /// <summary>
        /// The text fields get an explicit second argument: 4 for Estabelecimento and
        /// CodigoReceita, 1 for CodigoTributoFederal, and 5 and 15 for the DARF species and number.
        /// Amounts get 2, and dates go through FormatarData. Participante is an int and goes
        /// through FormatarInteiro with no extra argument. The term order is the column order, so
        /// moving one shifts every later field.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                   Formatos.FormatarInteiro(Participante) +
                   Formatos.FormatarData(DataApuracao) +
                   Formatos.FormatarAlfanumerico(CodigoTributoFederal, 1) +
                   Formatos.FormatarAlfanumerico(CodigoReceita, 4) +
                   Formatos.FormatarNumerico(ValorPrincipal, 2) +
                   Formatos.FormatarNumerico(ValorMulta, 2) +
                   Formatos.FormatarNumerico(ValorJuros, 2) +
                   Formatos.FormatarData(DataVencimento) +
                   Formatos.FormatarData(DataPagamento) +
                   Formatos.FormatarAlfanumerico(Observacao, 0) +
                   Formatos.FormatarAlfanumerico(EspecieMovimentoGeradorDarf, 5) +
                   Formatos.FormatarAlfanumerico(NumeroMovimentoGeradorDarf, 15) +
                   Formatos.FormatarData(DataEmissaoMovimentoGeradorDarf);
        }


        /// <summary>
        /// Copies all fourteen properties into a new Ddt. A new property must be added here and to
        /// the constructor, or the returned copies will lose it.
        /// </summary>
        protected Ddt Build()
        {
            return new Ddt(Estabelecimento, Participante, DataApuracao, CodigoTributoFederal, CodigoReceita, ValorPrincipal, ValorMulta, ValorJuros, DataVencimento, DataPagamento, Observacao, EspecieMovimentoGeradorDarf, NumeroMovimentoGeradorDarf, DataEmissaoMovimentoGeradorDarf);
        }
        /// <summary>
        /// Start of a chain such as Criar().ComEstabelecimento(e).ComParticipante(p).
        /// </summary>
        public static Ddt Criar()
        {
            return new Ddt();
        }
        /// <summary>
        /// Writes the value on this instance and returns a separate copy. Keep using the returned
        /// object, because later calls on it do not reach the instance this method was called on.
        /// </summary>
        public Ddt ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }
        public Ddt ComParticipante(int participante)
        {
            Participante = participante;
            return Build();
        }
        public Ddt ComDataApuracao(DateTime dataapuracao)
        {
            DataApuracao = dataapuracao;
            return Build();
        }
        public Ddt ComCodigoTributoFederal(string codigotributofederal)
        {
            CodigoTributoFederal = codigotributofederal;
            return Build();
        }
        public Ddt ComCodigoReceita(string codigoreceita)
        {
            CodigoReceita = codigoreceita;
            return Build();
        }
        public Ddt ComValorPrincipal(decimal valorprincipal)
        {
            ValorPrincipal = valorprincipal;
            return Build();
        }
        public Ddt ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }
        public Ddt ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }
        public Ddt ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }
        public Ddt ComDataPagamento(DateTime datapagamento)
        {
            DataPagamento = datapagamento;
            return Build();
        }
        public Ddt ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }
        public Ddt ComEspecieMovimentoGeradorDarf(string especiemovimentogeradordarf)
        {
            EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
            return Build();
        }
        public Ddt ComNumeroMovimentoGeradorDarf(string numeromovimentogeradordarf)
        {
            NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
            return Build();
        }
        /// <summary>
        /// Last column of the line; if this is never set, FormatarData receives DateTime.MinValue.
        /// </summary>
        public Ddt ComDataEmissaoMovimentoGeradorDarf(DateTime dataemissaomovimentogeradordarf)
        {
            DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;
            return Build();
        }
    }
}
