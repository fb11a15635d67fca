/*
 * Placeholder movement statement whose getters report empty text, zero balances and a visible
 * balance. Movimentos builds a new empty list on each read, so anything added to a returned list
 * is gone on the next read.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class ContaMovimentacaoDtoNull : ContaMovimentacaoDto
    {
        public override string Id => string.Empty;
        public override string Descricao => string.Empty;
        public override decimal Saldo => decimal.Zero;
        public override decimal SaldoPeriodo => decimal.Zero;
        public override decimal SaldoAnterior => decimal.Zero;
        public override decimal CreditoPeriodo => decimal.Zero;
        public override decimal DebitoPeriodo => decimal.Zero;
        public override IEnumerable<MovimentoDto> Movimentos => new List<MovimentoDtoNull>();
        public override decimal SaldoDataFinal => decimal.Zero;
        public override bool SaldoVisivel => true;
    }
}
