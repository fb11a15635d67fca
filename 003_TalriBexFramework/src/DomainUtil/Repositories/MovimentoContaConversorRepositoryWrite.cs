/*
 * Saves a batch of account movements, then adds their amounts to the stored account balances.
 * After the base insert, each movement's balance from ObterSaldo is summed per account, and each
 * sum is applied as a database increment on the balance document that matches both account and
 * company.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;

namespace TalriBex.Framework.DomainUtil.Repositories
{
    public class MovimentoContaConversorRepositoryWrite : RepositoryWrite<MovimentoConta>, IMovimentoContaConversorRepositoryWrite
    {
        public override async Task AddAsync(IEnumerable<MovimentoConta> movimentosContas)
        {
            await base.AddAsync(movimentosContas);

            // This runs only after the base insert has completed.
            IncrementarSaldo(movimentosContas.Select(m => m.ObterSaldo()).ToList());
        }

        private void IncrementarSaldo(IEnumerable<SaldoConta> saldosContas)
        {
            // Entries are grouped by account only, and the company comes from the group's first
            // entry. For example, movements of 10 and -3 for one account produce a single
            // increment of 7.
            var saldos = saldosContas.GroupBy(s => s.ContaReferencia).Select(saldoConta => new
            {
                ContaReferencia = saldoConta.FirstOrDefault()?.ContaReferencia,
                EmpresaReferencia = saldoConta.FirstOrDefault()?.EmpresaReferencia,
                Valor = saldoConta.Sum(s => s.Valor)
            }).ToList();

            foreach (var saldo in  saldos)
            {
                var filterCampanha = Builders<SaldoConta>.Filter.Eq(x => x.ContaReferencia, saldo.ContaReferencia.Value);
                var filterFaixa    = Builders<SaldoConta>.Filter.Eq(x => x.EmpresaReferencia, saldo.EmpresaReferencia.Value);

                // Inc adds to the stored Valor in the database instead of overwriting it, so
                // concurrent writers each add their own share.
                GetCollection<SaldoConta>().FindOneAndUpdate(Builders<SaldoConta>.Filter.And(filterFaixa, filterCampanha), Builders<SaldoConta>.Update.Inc(x => x.Valor, saldo.Valor));
            }
        }
    }
}
