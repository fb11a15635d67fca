/*
 * Holds one person's cashback credit and debit items together with the live lots rebuilt from
 * them, and answers balance and expiry questions over those lots. The lots are computed once in
 * the constructor, so Saldo, ObterLoteAVencerAte and ValorQueVenceEm all read that same set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace Servidor.Infra.Model
{
    public class CashbackPessoa
    {
        public CashbackPessoa(Pessoa pessoa, IList<ItemCreditoDebitoCashback> itens)
        {
            Pessoa = pessoa;
            // A null item list becomes an empty one, so the lot rebuild and the Any and Max calls
            // below never receive null.
            Itens =itens ?? new List<ItemCreditoDebitoCashback>();
            Lotes = CashbackLoteCalculator.ReconstruirLotesVivos(Itens);
        }

        public Pessoa Pessoa { get; }
        public IList<ItemCreditoDebitoCashback> Itens { get; }
        public IList<LoteCashback> Lotes { get; }
        public decimal Saldo => Lotes.Sum(lote => lote.Saldo);
        /// <summary>
        /// Null when there are no items, because Max over an empty sequence of DateTime would
        /// throw.
        /// </summary>
        public DateTime? UltimoMovimento => Itens.Any() ? Itens.Max(item => item.DataInclusao) : (DateTime?)null;

        public LoteCashback ObterLoteAVencerAte(DateTime limite)
        {
            // Only dates are compared, so with today the 10th and limite the 15th, lots due on the
            // 10th are excluded, lots due on the 11th to the 15th qualify, and the earliest such
            // lot with a positive balance is returned, or null if none.
            var hoje = DateTime.Now.Date;

            //o primeiro lote 'a vencer em' 

            var query = Lotes.Where(lote => lote.Saldo > 0 &&
                //tem data de vencimento
                lote.DataValidade.HasValue
                //ainda não venceu o lote
                && lote.DataValidade.Value.Date > hoje
                //ele está no range passado
                && lote.DataValidade.Value.Date <= limite.Date)
                //pegar os que estão mais perto de vencer primeiro
                .OrderBy(lote => lote.DataValidade.Value)
                //pegar apenas o primeiro
                .FirstOrDefault();

            return query;
        }


        public decimal ValorQueVenceEm(DateTime data)
        {
            // Lots without an expiry date are skipped, and a date with no matching lot sums to
            // zero.
            var query = Lotes.Where(lote => lote.DataValidade.HasValue && lote.DataValidade.Value.Date == data.Date)
                .Sum(lote => lote.Saldo);

            return query;
        }

    }
}
