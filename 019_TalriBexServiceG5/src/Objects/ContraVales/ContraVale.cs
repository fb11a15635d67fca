/*
 * Data record for a ContraVale: DataHora, Valor, and enum-typed TipoOperacao, Cancelado and
 * TipoDeVale, linked by MovimentacaoEspeciePagamentoId.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.ContraVales
{
    public class ContraVale
    {
        public int Id { get; set; }
        public DateTime DataHora { get; set; }
        public decimal Valor { get; set; }
        public TipoOperacaoPagamentoVale TipoOperacao { get; set; }
        public Cancelado Cancelado { get; set; }
        public TipoFormaPagamento TipoDeVale { get; set; }
        public int MovimentacaoEspeciePagamentoId { get; set; }
    }
}
