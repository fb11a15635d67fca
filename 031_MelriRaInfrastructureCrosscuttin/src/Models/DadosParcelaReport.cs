/*
 * Describes one installment for printing: amounts, emission and due dates, document, order, kind
 * and a person text, plus a status label computed on read. Criar() gives empty strings and
 * DateTime.MinValue dates. Each Com method then sets one value on the current instance and returns
 * a fresh copy made by Build, so a chain such as Criar().ComValor(10).ComJuro(1) ends with both
 * values set. The instance a Com method is called on keeps the new value too, not only the
 * returned copy.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class DadosParcelaReport
    {
        public decimal Valor { get; protected set; }

        public decimal Juro { get; protected set; }

        public decimal Multa { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal ValorQuitacao { get; protected set; }

        public string Ordem { get; protected set; } = string.Empty;

        public string Documento { get; protected set; } = string.Empty;

        public string Especie { get; protected set; } = string.Empty;

        /// <summary>
        /// Unlike the other strings this has no initializer, so it stays null unless
        /// ComPessoaToText is called.
        /// </summary>
        public string PessoaToText { get; protected set; }

        public DateTime DataEmissao { get; protected set; } = DateTime.MinValue;

        public DateTime DataVencimento { get; protected set; } = DateTime.MinValue;

        /// <summary>
        /// Compares the due date with the current local time on every read. A due date already past
        /// gives "Em aberto", and one equal to now or later gives "Vcto próximo". An unset due date
        /// stays DateTime.MinValue and so always reads "Em aberto".
        /// </summary>
        public string SituacaoToText
        {
            get { return DataVencimento < DateTime.Now ? "Em aberto" : "Vcto próximo"; }
        }

        private DadosParcelaReport()
        { }
        private DadosParcelaReport(
            string documento,
            string ordem,
            DateTime dataemisaso,
            DateTime datavencimento,
            decimal valor,
            decimal juro,
            decimal multa,
            decimal valortotal,
            decimal valorQuitacao,
            string especie,
            string pessoaToText)
        {
            Ordem = ordem;
            Documento = documento;
            Especie = especie;
            DataEmissao = dataemisaso;
            DataVencimento = datavencimento;
            Valor = valor;
            Juro = juro;
            Multa = multa;
            ValorTotal = valortotal;
            ValorQuitacao = valorQuitacao;
            PessoaToText = pessoaToText;
        }

        /// <summary>
        /// Passes Documento before Ordem to match the private constructor's parameter order. Since
        /// both are strings, keeping the two lists aligned is all that stops them from being
        /// swapped in the copy.
        /// </summary>
        protected DadosParcelaReport Build()
            => new DadosParcelaReport(Documento, Ordem, DataEmissao, DataVencimento, Valor, Juro, Multa, ValorTotal, ValorQuitacao, Especie, PessoaToText);

        public static DadosParcelaReport Criar()
            => new DadosParcelaReport();

        public DadosParcelaReport ComEspecie(string especie)
        {
            Especie = especie;
            return Build();
        }

        public DadosParcelaReport ComDocumento(string documento)
        {
            Documento = documento;
            return Build();
        }
        public DadosParcelaReport ComOrdem(string ordem)
        {
            Ordem = ordem;
            return Build();
        }

        public DadosParcelaReport ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }
        public DadosParcelaReport ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public DadosParcelaReport ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public DadosParcelaReport ComJuro(decimal juro)
        {
            Juro = juro;
            return Build();
        }
        public DadosParcelaReport ComMulta(decimal multa)
        {
            Multa = multa;
            return Build();
        }
        public DadosParcelaReport ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }
        public DadosParcelaReport ComValorQuitacao(decimal valorQuitacao)
        {
            ValorQuitacao = valorQuitacao;
            return Build();
        }

        public DadosParcelaReport ComPessoaToText(string pessoaToText)
        {
            PessoaToText = pessoaToText;
            return Build();
        }   
    }
}
