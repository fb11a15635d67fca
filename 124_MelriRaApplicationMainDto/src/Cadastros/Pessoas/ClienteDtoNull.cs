/*
 * Null-object customer: each overridden getter returns a fixed zero, empty, MinValue, true or
 * Null-object value, while the inherited setters still store into base fields that these getters
 * ignore.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ClienteDtoNull : ClienteDto
    {
        /// <summary>
        /// TotalCashback is not overridden, so PossuiCreditoCashback here follows whatever
        /// TotalCashback holds.
        /// </summary>
        public override decimal TotalCreditoDevolucoes { get { return Decimal.Zero; } }

        public override decimal LimiteCredito { get { return Decimal.Zero; } }

        public override bool GerarCreditoCashback { get { return true; } }

        public override DateTime DataUltimaVenda { get { return DateTime.MinValue; } }

        /// <summary>
        /// Each read builds a new TabelaPrecoDtoNull, so two reads never return the same instance;
        /// FormaPagamento below does the same.
        /// </summary>
        public override TabelaPrecoDto TabelaPreco { get { return new TabelaPrecoDtoNull(); } }

        public override string VendedorReferencia { get { return string.Empty; } }

        public override string VendedorNome { get { return string.Empty; } }

        public override decimal SaldoLimiteCredito { get { return Decimal.Zero; } }

        public override decimal ValorEmAtraso { get { return Decimal.Zero; } }

        public override FormaPagamentoDto FormaPagamento { get { return new FormaPagamentoDtoNull(); } }

        /// <summary>
        /// Returns empty instead of the base text, which would read as a zero amount.
        /// </summary>
        public override string AvisoValorEmAtraso { get { return string.Empty; } }

        public override string TransportadoraReferencia { get { return string.Empty; } }

        public override string TransportadoraNome { get { return string.Empty; } }

        public override int DiasPrimeiroContatoPosVendaCliente { get { return 0; } }

        public override decimal PercentualRetencaoIr { get { return Decimal.Zero; } }

        public override string ContaReferencia { get { return string.Empty; } }

        public override int CodigoEspeciePagamento { get { return 0; } }
    }
}
