/*
 * Holds one booklet instalment (order, due date, amount and reference) for a payment-booklet
 * report. It uses the same chain as the consumer data: start from Criar, and each Com method sets
 * its field on the current object and returns a Build copy. Each copy carries every field set so
 * far, so a chain can set the fields in any order.
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DadosParcelaRelatorioCarne
    {
        private DadosParcelaRelatorioCarne() { }

        private DadosParcelaRelatorioCarne(int ordem, DateTime vencimento, decimal valor, long referencia)
        {
           Ordem = ordem; 
           Vencimento = vencimento;
           Valor = valor;
           Referencia = referencia;
        }

        public int Ordem { get; set; }

        public DateTime Vencimento { get; set; }

        public decimal Valor { get; set; }

        public long Referencia { get; set; }

        /// <summary>
        /// Copies all four fields, so a later Com call on the copy keeps the earlier values.
        /// </summary>
        protected DadosParcelaRelatorioCarne Build()
        {
            return new DadosParcelaRelatorioCarne(Ordem, Vencimento, Valor, Referencia);
        }

        public static DadosParcelaRelatorioCarne Criar()
        {
            return new DadosParcelaRelatorioCarne();
        }

        /// <summary>
        /// Fields never set in a chain keep their defaults: 0, DateTime.MinValue, 0m and 0L.
        /// </summary>
        public DadosParcelaRelatorioCarne ComOrdem(int ordem)
        {
            Ordem = ordem;
            return Build();
        }

        public DadosParcelaRelatorioCarne ComVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;
            return Build();
        }

        public DadosParcelaRelatorioCarne ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public DadosParcelaRelatorioCarne ComReferencia(long referencia)
        {
            Referencia = referencia;
            return Build();
        }
    }
}
