/*
 * Adding a MovimentoConta stores it and then changes the stored SaldoConta for the same company
 * and account by the movement's balance, using an atomic MongoDB $inc. SetarSaldo replaces that
 * balance value with $set instead. The bulk Add sends each movement through the single Add, so
 * every insert also moves the balance. Neither update sets IsUpsert, so if no SaldoConta matches,
 * no balance document is created or changed.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class MovimentoContaRepositoryWrite : RepositoryWrite<MovimentoConta>,
                                            IMovimentoContaRepositoryWrite
    {
        public override void Add(MovimentoConta entity)
        {
            base.Add(entity);
            // The balance is only incremented after base.Add returns. A negative Valor lowers the
            // balance, for example a stored 100 plus a movement of -30 gives 70.
            IncrementarSaldo(entity.ObterSaldo());
        }

        private void IncrementarSaldo(SaldoConta saldoConta)
        {
            FilterDefinition<SaldoConta> filtroConta = Builders<SaldoConta>.Filter.Eq(x => x.ContaReferencia, saldoConta.ContaReferencia);
            FilterDefinition<SaldoConta> filtroEmpresa = Builders<SaldoConta>.Filter.Eq(x => x.EmpresaReferencia, saldoConta.EmpresaReferencia);

            GetCollection<SaldoConta>()
                .FindOneAndUpdate(Builders<SaldoConta>.Filter.And(filtroEmpresa, filtroConta), Builders<SaldoConta>.Update.Inc(x => x.Valor, saldoConta.Valor));
        }

        public void SetarSaldo(SaldoConta saldoConta)
        {
            FilterDefinition<SaldoConta> filtroConta = Builders<SaldoConta>.Filter.Eq(x => x.ContaReferencia, saldoConta.ContaReferencia);
            FilterDefinition<SaldoConta> filtroEmpresa = Builders<SaldoConta>.Filter.Eq(x => x.EmpresaReferencia, saldoConta.EmpresaReferencia);

            GetCollection<SaldoConta>()
                .FindOneAndUpdate(Builders<SaldoConta>.Filter.And(filtroEmpresa, filtroConta), Builders<SaldoConta>.Update.Set(x => x.Valor, saldoConta.Valor));
        }

        /// <summary>
        /// Looping over the single Add keeps the balance increment for every entity.
        /// </summary>
        public override void Add(IEnumerable<MovimentoConta> entities)
        {
            foreach (MovimentoConta movimentoConta in entities)
            {
                Add(movimentoConta);
            }
            
        } 

        public void AdicionarValorInformacoesPesquisaMovimentoConta()
        {
            // This walks every MovimentoConta in the collection and writes each one back with a
            // separate Update call.
            IEnumerable<MovimentoConta> lst = GetCollection<MovimentoConta>().AsQueryable().ToEnumerable();
            foreach (var item in lst)
            {
                Update(item.AdicionarValorInformacaoPesquisa());
            }
        }


    }
}
