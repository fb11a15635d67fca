/*
 * GetAll returns the built-in operation natures from NaturezasOperacao.Dados, followed by every
 * NaturezaOperacaoBase document stored in the collection.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using IMongoAlias = MongoDB.Driver.IMongoCollection<MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao.NaturezaOperacaoBase>;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class NaturezaOperacaoRepositoryRead : RepositoryRead<NaturezaOperacaoBase>,
                                                  INaturezaOperacaoRepositoryRead
    {
        public IEnumerable<MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.INaturezaOperacao> GetAll()
        {
            var todosRegistros = new List<MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.INaturezaOperacao>(MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.NaturezasOperacao.Dados);
            // The empty filter matches all documents, so stored records come after the built-in
            // ones and nothing is deduplicated.
            todosRegistros.AddRange(Collection.Find(Builders<NaturezaOperacaoBase>.Filter.Empty).ToList());

            return todosRegistros;
        }
    }
}
