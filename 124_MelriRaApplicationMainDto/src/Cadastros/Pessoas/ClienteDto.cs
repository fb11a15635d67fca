/*
 * Customer commercial data: credit limit and balances, price table, seller, carrier, payment form
 * and account references, plus cashback and return totals. Reference members default to
 * Null-object instances or empty strings, so readers get objects rather than null. Two members are
 * computed from the stored amounts.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(ClienteDtoNull))]
    public class ClienteDto
    {
        public virtual decimal LimiteCredito { get; set; }

        /// <summary>
        /// Defaults to TabelaPrecoDtoNull; FormaPagamento follows the same pattern with
        /// FormaPagamentoDtoNull.
        /// </summary>
        private TabelaPrecoDto tabelaPreco = new TabelaPrecoDtoNull();
        public virtual TabelaPrecoDto TabelaPreco
        {
            get { return tabelaPreco; }
            set { tabelaPreco = value; }
        }

        private string vendedorReferencia = string.Empty;
        public virtual string VendedorReferencia
        {
            get { return vendedorReferencia; }
            set { vendedorReferencia = value; }
        }

        private string vendedorNome = string.Empty;
        public virtual string VendedorNome
        {
            get { return vendedorNome; }
            set { vendedorNome = value; }
        }

        public virtual decimal SaldoLimiteCredito { get; set; }

        public virtual decimal ValorEmAtraso { get; set; }

        /// <summary>
        /// Carrega o total de devoluções dos últimos 12 meses
        /// </summary>
        public virtual decimal TotalCreditoDevolucoes { get; set; }

        /// <summary>
        /// Carrega o total de cashback dos útimos 12 meses
        /// </summary>
        public virtual decimal TotalCashback { get; set; }

        /// <summary>
        /// True when either total is positive. For example, TotalCashback 0 and
        /// TotalCreditoDevolucoes 5 gives true, and both zero or negative gives false. It is not
        /// virtual, so the Null subclass computes it from its own overridden getters.
        /// </summary>
        public bool PossuiCreditoCashback => this.TotalCashback > 0 || this.TotalCreditoDevolucoes > 0;

        /// <summary>
        /// Defaults to true, so cashback generation is on unless it is set to false.
        /// </summary>
        public virtual bool GerarCreditoCashback { get; set; } = true;

        private FormaPagamentoDto formaPagamento = new FormaPagamentoDtoNull();
        public virtual FormaPagamentoDto FormaPagamento
        {
            get { return formaPagamento; }
            set { formaPagamento = value; }
        }

        public virtual DateTime DataUltimaVenda { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Formats with the n2 specifier under the current culture, so 1234.5 reads as 1,234.50 in
        /// the invariant culture or 1.234,50 in pt-BR.
        /// </summary>
        public virtual string AvisoValorEmAtraso => $"Valor em atraso: {this.ValorEmAtraso:n2}";

        private string transportadoraReferencia = string.Empty;
        public virtual string TransportadoraReferencia
        {
            get { return transportadoraReferencia; }
            set { transportadoraReferencia = value; }
        }

        private string transportadoraNome = string.Empty;
        public virtual string TransportadoraNome
        {
            get { return transportadoraNome; }
            set { transportadoraNome = value; }
        }

        public virtual int DiasPrimeiroContatoPosVendaCliente { get; set; }

        public virtual decimal PercentualRetencaoIr { get; set; }

        private string contaReferencia = string.Empty;
        public virtual string ContaReferencia
        {
            get { return contaReferencia; }
            set { contaReferencia = value; }
        }

        public virtual int CodigoEspeciePagamento { get; set; }
    }
}
