/*
 * Expires cashback credits whose validity date has passed, using the largest positive validity-day
 * count found across configurations. ProcessarExpiracaoCashback loads every credit item once. It
 * gives a default validity date to credits that have none, then passes the same in-memory list to
 * the expiry step. For each person with an overdue credit, it reloads all of that person's items,
 * rebuilds the live lots and emits one debit per overdue lot. Debits from all people are collected
 * and saved in a single Add call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class CashbackExpiracaoAppService : ICashbackExpiracaoAppService
    {
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _cashbackRepositoryRead;
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCashback> _cashbackRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public CashbackExpiracaoAppService(
            IRepositoryRead<ItemCreditoDebitoCashback> cashbackRepositoryRead,
            IRepositoryBaseWrite<ItemCreditoDebitoCashback> cashbackRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _cashbackRepositoryRead = cashbackRepositoryRead;
            _cashbackRepositoryWrite = cashbackRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public void ProcessarExpiracaoCashback()
        {
            var dias = ObterDiasValidade();

            // A zero means no configuration holds a positive value, so nothing is backfilled or
            // expired.
            if (dias <= 0)
            {
                return;
            }

            var agora = DateTime.Now;

            var creditos = _cashbackRepositoryRead.Find(CashbackSpecification.PorTipoCredito()).ToList();

            // Any exception from the backfill is discarded, and expiry still runs on the same
            // list.
            try
            {
                RealizarBackfillLegado(creditos, dias, agora);
            }
            catch (Exception)
            {
            }

            ExpirarCreditosVencidos(creditos, agora);
        }

        private int ObterDiasValidade()
        {
            // Configurations with 30, null and 90 yield 90. If none is positive, DefaultIfEmpty
            // supplies 0 so Max does not throw on an empty sequence.
            return _configuracaoRepositoryRead.Find(EntityBaseSpecification<Configuracao>.All())
                .Select(c => c?.Geral?.DiasValidadeCashback?.Valor ?? 0)
                .Where(v => v > 0)
                .DefaultIfEmpty(0)
                .Max();
        }

        private void RealizarBackfillLegado(
            IEnumerable<ItemCreditoDebitoCashback> creditos,
            int dias,
            DateTime agora)
        {
            // With dias 30, backfilled credits get today plus 30 days. That date is in the future,
            // so these credits are never picked as overdue in the same run.
            var dataValidadePadrao = agora.Date.AddDays(dias);

            foreach (var credito in creditos.Where(credito => !credito.DataValidade.HasValue))
            {
                credito.DefinirDataValidade(dataValidadePadrao);
                _cashbackRepositoryWrite.Update(credito);
            }
        }

        /// <summary>
        /// Percorre pessoa a pessoa, reconstrói os lotes vivos e emite débitos
        /// para os lotes cuja data de validade já passou.
        /// </summary>
        private void ExpirarCreditosVencidos(IEnumerable<ItemCreditoDebitoCashback> creditos, DateTime agora)
        {
            // Only the date parts are compared, so a credit valid until today becomes overdue from
            // tomorrow.
            var pessoasComCreditosVencidos = creditos
                .Where(credito => credito.DataValidade.HasValue && credito.DataValidade.Value.Date < agora.Date)
                .Select(credito => credito.PessoaReferencia)
                .Distinct()
                .ToList();

            var debitosExpirados = new List<ItemCreditoDebitoCashback>();

            foreach (var pessoaReferencia in pessoasComCreditosVencidos)
            {
                // The person's full item history is reloaded, not just credits, because the lot
                // reconstruction works from all of that person's items.
                var itensDaPessoa = _cashbackRepositoryRead
                    .Find(new DirectSpecification<ItemCreditoDebitoCashback>(x => x.PessoaReferencia == pessoaReferencia))
                    .ToList();

                debitosExpirados.AddRange(ExpirarLotesVencidosDaPessoa(itensDaPessoa, agora));
            }

            if (debitosExpirados.Any())
            {
                _cashbackRepositoryWrite.Add(debitosExpirados);
            }
        }

        private static IEnumerable<ItemCreditoDebitoCashback> ExpirarLotesVencidosDaPessoa(
            IList<ItemCreditoDebitoCashback> itens,
            DateTime agora)
        {
            // The sum of all the person's item values caps how much can be expired. A zero or
            // negative sum ends the sequence without any debit.
            var totalGeral = itens.Sum(item => item.Valor);

            if (totalGeral <= 0)
            {
                yield break;
            }

            var lotesVencidos = CashbackLoteCalculator
                .ReconstruirLotesVivos(itens)
                .Where(lote => lote.DataValidade.HasValue && lote.DataValidade.Value.Date < agora.Date);

            var restante = totalGeral;

            foreach (var lote in lotesVencidos)
            {
                if (restante <= 0)
                {
                    yield break;
                }

                // With a total of 100 and overdue lots of 70 and 50, debits of 70 and 30 are
                // emitted. After that, restante is 0, so any further lot stops the loop.
                var consumo = Math.Min(lote.Saldo, restante);
                restante -= consumo;

                // Each debit carries the lot's originating credit reference.
                yield return new ItemDebitoCashbackExpirado(
                    lote.PessoaReferencia,
                    lote.PessoaNome,
                    consumo,
                    lote.CreditoReferencia);
            }
        }
    }
}
