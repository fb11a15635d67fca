/*
 * Adding a Conta stores it and then inserts one zero-balance SaldoConta for every Pessoa stored as
 * an Emitente. IniciarSaldo does the reverse for a new emitente, creating a zero balance against
 * each Conta already stored. Both paths build balances through lazy iterators, so the lookup
 * queries run when InsertManyAsync enumerates them.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ContaRepositoryWrite : RepositoryWrite<Conta>, IContaRepositoryWrite
    {
        public override void Add(Conta entity)
        {
            base.Add(entity);
            // One balance per emitente, each starting at 0; with three emitentes stored, three
            // SaldoConta documents are inserted for this conta.
            GetCollection<SaldoConta>().InsertManyAsync(CriarSaldoConta(entity));            
        }

        private IEnumerable<SaldoConta> CriarSaldoConta(Conta conta)
        {
            // ToList runs the query once and keeps only the ids, so yielded balances do not hold
            // an open cursor.
            var idsDeEmitente = GetCollection<Pessoa>().Find(x => x is Emitente)
                                                       .Project(x => x.Id)
                                                       .ToList();

            foreach (var id in idsDeEmitente)
            {
                yield return new SaldoConta(conta.Id, id, 0);
            }
        }

        public override void Add(IEnumerable<Conta> entities)
        {            
            foreach (var entity in entities)
            {
                // Routing through the single-entity Add gives every conta in the batch its own set
                // of emitente balances.
                Add(entity);
            }            
        }

        public void IniciarSaldo(Emitente emitente)
        {            
            GetCollection<SaldoConta>().InsertManyAsync(CriarSaldoConta(emitente));
        }

        private IEnumerable<SaldoConta> CriarSaldoConta(Emitente emitente)
        {
            // Collection here is the Conta collection, so every stored conta gets a balance for
            // this emitente.
            var ids = Collection.Find(x => true).Project(x => x.Id).ToList();
            foreach (var id in ids)
            {
                yield return new SaldoConta(id, emitente.Id, 0);
            }
        }
    }
}
