namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Motor FIFO que reconstrói o estado dos lotes de cashback a partir dos itens de crédito/débito.
    ///
    /// Algoritmo (ordem determinística, `OrderBy(DataInclusao).ThenBy(_Id)`):
    ///   1. Para cada crédito, cria um `LoteCashback` com `Saldo = Valor` e `DataValidade` próprios.
    ///   2. Para cada débito, consome primeiro os lotes vinculados ao débito e depois os demais lotes abertos,
    ///      na ordem acima.
    /// </summary>
    public static class CashbackLoteCalculator
    {
        /// <summary>
        /// Reconstrói os lotes vivos (saldo > 0 ao final) a partir de uma coleção de itens de crédito/débito.
        /// </summary>
        public static List<LoteCashback> ReconstruirLotesVivos(IEnumerable<ItemCreditoDebitoCashback> itens)
        {
            // Batches stay in creation order, which is what makes every consumption pass below
            // FIFO.
            var lotes     = new List<LoteCashback>();
            var excedente = 0m; // débito que ainda não encontrou saldo e será descontado dos próximos créditos

            foreach (var item in IterarOrdenado(itens))
            {
                if (item.Valor > 0) // crédito
                {
                    var lote = CriarLoteDeCredito(item);
                    // A debit that arrived before any balance existed is charged to the next
                    // credit: a credit of 30 with 10 pending leaves a batch of 20.
                    excedente = AplicarDebitoFifo(new[] { lote }, excedente);
                    lotes.Add(lote);
                    continue;
                }

                // Debits carry negative Valor; zero-valued items land here and are skipped.
                var debito = -item.Valor;
                if (debito <= 0) continue;

                // Linked batches are tried first so an expiry or cancellation hits its own credit
                // before older unrelated batches.
                debito = AplicarDebitoFifo(SelecionarLotesVinculados(lotes, item), debito);
                // The full pool may include linked batches already emptied above; zero-balance
                // batches are skipped inside.
                debito = AplicarDebitoFifo(lotes, debito);
                // Whatever no batch could cover accumulates and is taken from later credits.
                excedente += debito;
            }

            // Fully consumed batches are dropped, so an empty or all-debit input returns an empty
            // list.
            return lotes.Where(x => x.Saldo > 0).ToList();
        }

        /// <summary>
        /// Calcula, sobre uma cópia dos lotes reconstruídos, qual `DataValidade` foi consumida pelo
        /// débito identificado por <paramref name="debitoReferencia"/>.
        ///
        /// Retorna:
        /// - A `DataValidade` do primeiro lote consumido pelo débito alvo, ou
        /// - <c>null</c> se o débito alvo não consumiu saldo algum ou não foi encontrado.
        /// </summary>
        public static DateTime? ObterValidadeConsumidaPor(IEnumerable<ItemCreditoDebitoCashback> itens, ObjectId debitoReferencia)
        {
            // Replays the same FIFO rules independently, but without carrying uncovered debit into
            // later credits.
            var lotes = new List<LoteCashback>();

            foreach (var item in IterarOrdenado(itens))
            {
                if (item.Valor > 0)
                {
                    lotes.Add(CriarLoteDeCredito(item));
                    continue;
                }

                var debito = -item.Valor;
                if (debito <= 0) continue;

                var ehAlvo = item.Id == debitoReferencia;
                DateTime? primeiraValidade = null;
                var primeiroSelecionado = false;

                // Mirrors the two AplicarDebitoFifo calls inline so the first batch actually
                // debited can be recorded.
                foreach (var loteAlvo in new[] { SelecionarLotesVinculados(lotes, item), (IEnumerable<LoteCashback>)lotes }) // primeiro os lotes vinculados; depois o pool inteiro
                {
                    foreach (var l in loteAlvo)
                    {
                        if (debito <= 0) break;
                        // Zero-balance batches are skipped before recording, so the reported
                        // expiry is from a batch that really gave balance.
                        if (l.Saldo <= 0) continue;

                        if (ehAlvo && !primeiroSelecionado)
                        {
                            primeiraValidade    = l.DataValidade;
                            primeiroSelecionado = true;
                        }

                        var debitado = Math.Min(l.Saldo, debito);
                        l.Saldo    -= debitado;
                        debito     -= debitado;
                    }
                    if (debito <= 0) break;
                }

                // Stops at the target debit; later items cannot change what it consumed. If
                // several items share the Id, the first in order wins.
                if (ehAlvo)
                    return primeiraValidade;
            }

            return null;
        }

        /// <summary>
        /// Itera itens na ordem determinística exigida pelo algoritmo (DataInclusao + ObjectId desempate).
        /// </summary>
        private static IEnumerable<ItemCreditoDebitoCashback> IterarOrdenado(IEnumerable<ItemCreditoDebitoCashback> itens)
        {
            // ObjectId tie-break keeps items with equal DataInclusao in a stable order, so
            // repeated runs give identical batches.
            return itens.OrderBy(x => x.DataInclusao).ThenBy(x => x.Id);
        }

        /// <summary>
        /// Cria um lote a partir de um crédito.
        /// </summary>
        private static LoteCashback CriarLoteDeCredito(ItemCreditoDebitoCashback item)
        {
            return new LoteCashback
            {
                Saldo                   = item.Valor,
                DataValidade            = item.DataValidade,
                CreditoReferencia       = item.Id,
                MovimentacaoReferencia  = item.MovimentacaoReferencia,
                PessoaReferencia        = item.PessoaReferencia,
                PessoaNome              = item.PessoaNome
            };
        }

        /// <summary>
        /// Seleciona os lotes vinculados a um débito: para expiração, o lote do crédito referenciado;
        /// para cancelamento/devolução, os lotes da mesma movimentação.
        /// </summary>
        private static IEnumerable<LoteCashback> SelecionarLotesVinculados(List<LoteCashback> lotes, ItemCreditoDebitoCashback debito)
        {
            // For expiries, MovimentacaoReferencia is compared against the batch's credit Id, not
            // its movement.
            if (debito is ItemDebitoCashbackExpirado)
                return lotes.Where(x => x.CreditoReferencia == debito.MovimentacaoReferencia).ToList();

            if (debito is ItemDebitoCashbackCancelado || debito is ItemDebitoCashbackDevolvido)
            {
                // Without this guard, an empty reference would match every batch created with an
                // empty MovimentacaoReferencia.
                if (debito.MovimentacaoReferencia != ObjectId.Empty)
                    return lotes.Where(x => x.MovimentacaoReferencia == debito.MovimentacaoReferencia).ToList();
            }

            return Enumerable.Empty<LoteCashback>();
        }

        /// <summary>
        /// Aplica um débito FIFO sobre a lista de lotes informada, consumindo na ordem em que foram criados.
        /// </summary>
        /// <returns>Parte do débito que não foi coberta pelos lotes (zero se os lotes bastaram).</returns>
        private static decimal AplicarDebitoFifo(IEnumerable<LoteCashback> lotes, decimal debito)
        {
            foreach (var lote in lotes)
            {
                // Stops once covered; a debit of 15 against batches of 10 and 10 leaves 0 and 5.
                if (debito <= 0) break;
                if (lote.Saldo <= 0) continue;

                var debitado = Math.Min(lote.Saldo, debito);
                lote.Saldo -= debitado;
                debito     -= debitado;
            }
            return debito;
        }
    }
}
