/*
 * Rebuilds the search information of every stored Receita by walking the whole collection and
 * writing each recomputed document back through the inherited Update, one write per document.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ReceitaRepositoryWrite : RepositoryWrite<Receita>, IReceitaRepositoryWrite
    {
        

        public void RecriarInformacoesPesquisaReceita()
        {
            foreach (var receita in GetCollection<Receita>().AsQueryable().ToEnumerable())
            {
                // Update is given the value returned by RecriarInformacoesPesquisa.
                Update(receita.RecriarInformacoesPesquisa());
                
            }
        }

        
    }
}
