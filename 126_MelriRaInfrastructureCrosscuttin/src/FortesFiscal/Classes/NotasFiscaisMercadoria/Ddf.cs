/*
 * Builds and serializes a DDF record of thirteen fields: Estabelecimento, Participante, three
 * dates, CodigoTributoFederal and CodigoReceita, three amounts, Observacao, and the
 * MovimentoGeradorDarf species and number. Criar starts empty, and each Com method assigns to the
 * receiving instance and returns a Build copy. ObterLinha writes all thirteen fields in
 * declaration order. Strings left unset are null, and dates left unset are DateTime.MinValue, when
 * they reach the formatters.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Ddf : IRegistro
    {
        public string Estabelecimento { get; protected set; }

        public int Participante { get; protected set; }

        /// <summary>
        /// DataApuracao, DataVencimento and DataEmissaoMovimentoGeradorDarf each go through
        /// FormatarData. None is checked against the others, so a due date earlier than
        /// DataApuracao is written as given.
        /// </summary>
        public DateTime DataApuracao { get; protected set; }

        public string CodigoTributoFederal { get; protected set; }

        public string CodigoReceita { get; protected set; }

        public decimal ValorPrincipal { get; protected set; }

        public decimal ValorMulta { get; protected set; }

        public decimal ValorJuros { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public string Observacao { get; protected set; }

        public string EspecieMovimentoGeradorDarf { get; protected set; }

        public string NumeroMovimentoGeradorDarf { get; protected set; }

        public DateTime DataEmissaoMovimentoGeradorDarf { get; protected set; }

        private Ddf()
        {
        }

        /// <summary>
        /// Parameter order must match Build exactly. Several DateTime and string parameters sit
        /// next to each other, so swapping two of them still compiles and puts values in the wrong
        /// fields.
        /// </summary>
        private Ddf(string estabelecimento, int participante, DateTime dataapuracao, string codigotributofederal, string codigoreceita, decimal valorprincipal, decimal valormulta, decimal valorjuros, DateTime datavencimento, string observacao, string especiemovimentogeradordarf, string numeromovimentogeradordarf, DateTime dataemissaomovimentogeradordarf)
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
            Observacao = observacao;
            EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
            NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
            DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;
        }

        public string Tipo => "DDF";

        /// <summary>
        /// Widths passed are Estabelecimento 4, CodigoTributoFederal 2, CodigoReceita 4,
        /// EspecieMovimentoGeradorDarf 5 and NumeroMovimentoGeradorDarf 15. Observacao is passed 0,
        /// so its layout rests on how FormatarAlfanumerico treats that width. Participante uses
        /// FormatarInteiro and the three amounts use FormatarNumerico with 2.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(Estabelecimento, 4)}{Formatos.FormatarInteiro(Participante)}{Formatos.FormatarData(DataApuracao)}" +
                $@"{Formatos.FormatarAlfanumerico(CodigoTributoFederal, 2)}{Formatos.FormatarAlfanumerico(CodigoReceita, 4)}{Formatos.FormatarNumerico(ValorPrincipal, 2)}" +
                $@"{Formatos.FormatarNumerico(ValorMulta, 2)}{Formatos.FormatarNumerico(ValorJuros, 2)}{Formatos.FormatarData(DataVencimento)}" +
                $@"{Formatos.FormatarAlfanumerico(Observacao, 0)}{Formatos.FormatarAlfanumerico(EspecieMovimentoGeradorDarf, 5)}{Formatos.FormatarAlfanumerico(NumeroMovimentoGeradorDarf, 15)}" +
                $@"{Formatos.FormatarData(DataEmissaoMovimentoGeradorDarf)}";
        }

        protected Ddf Build()
        {
            return new Ddf(Estabelecimento, Participante, DataApuracao, CodigoTributoFederal, CodigoReceita, ValorPrincipal, ValorMulta, ValorJuros, DataVencimento, Observacao, EspecieMovimentoGeradorDarf, NumeroMovimentoGeradorDarf, DataEmissaoMovimentoGeradorDarf);
        }

        public static Ddf Criar()
        {
            return new Ddf();
        }

        /// <summary>
        /// In Criar().ComEstabelecimento("0001").ComValorPrincipal(10m), the empty object gets the
        /// establishment and copy A is returned. A then gets the amount and copy B is returned, so
        /// only B carries both values.
        /// </summary>
        public Ddf ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Ddf ComParticipante(int participante)
        {
            Participante = participante;
            return Build();
        }

        public Ddf ComDataApuracao(DateTime dataapuracao)
        {
            DataApuracao = dataapuracao;
            return Build();
        }

        public Ddf ComCodigoTributoFederal(string codigotributofederal)
        {
            CodigoTributoFederal = codigotributofederal;
            return Build();
        }

        public Ddf ComCodigoReceita(string codigoreceita)
        {
            CodigoReceita = codigoreceita;
            return Build();
        }

        public Ddf ComValorPrincipal(decimal valorprincipal)
        {
            ValorPrincipal = valorprincipal;
            return Build();
        }

        public Ddf ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }

        public Ddf ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }

        public Ddf ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        /// <summary>
        /// Stored as given, null included; no length limit is applied here.
        /// </summary>
        public Ddf ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Ddf ComEspecieMovimentoGeradorDarf(string especiemovimentogeradordarf)
        {
            EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
            return Build();
        }

        public Ddf ComNumeroMovimentoGeradorDarf(string numeromovimentogeradordarf)
        {
            NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
            return Build();
        }

        public Ddf ComDataEmissaoMovimentoGeradorDarf(DateTime dataemissaomovimentogeradordarf)
        {
            DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;
            return Build();
        }
    }
}
