/*
 * Abstract base whose subclasses each pass a code and description to CodigoDescricao through the
 * protected constructor, so instances come only from concrete subclasses.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model;
using IndicadorFormaPagamentoEnum = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public abstract class IndicadorFormaPagamento : CodigoDescricao
    {
        protected IndicadorFormaPagamento(int codigo, string descricao) : base(codigo, descricao)
        {
        }

        /// <summary>
        /// Each subclass implements this to give its matching value of the crosscutting
        /// IndicadorFormaPagamento enum.
        /// </summary>
        public abstract IndicadorFormaPagamentoEnum FormaPagamentoEscrituracaoFiscal { get; }
    }
}
