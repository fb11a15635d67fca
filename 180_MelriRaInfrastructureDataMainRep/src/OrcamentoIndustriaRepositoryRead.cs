/*
 * Reads budget documents from MongoDB and joins each one with its referenced person record through
 * an aggregation pipeline. The single-record lookup and the paged search build the same join. The
 * paged search adds a filter built from a specification and a text argument, an optional sort, and
 * skip/limit paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class OrcamentoIndustriaRepositoryRead : RepositoryEmpresaRead<OrcamentoIndustria>, IOrcamentoIndustriaRepositoryRead
    {
        public override OrcamentoIndustria GetById(ObjectId id)
        {
            // Uses the Pessoa collection to match PessoaReferencia against _id and fill the Pessoa
            // field. FirstOrDefault yields null when no document has the id.
            var ret = Collection.Aggregate()
                .Match(x => x.Id.Equals(id))
                .Lookup(AggregateEx.CollectionName<Pessoa>(), "PessoaReferencia", "_id", "Pessoa")
                .Unwind("Pessoa", new AggregateUnwindOptions<OrcamentoIndustria>() { PreserveNullAndEmptyArrays = true })
                .FirstOrDefault();

            return ret;
        }


        public override async Task<IPage<OrcamentoIndustria>> Find(ISpecification<OrcamentoIndustria> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, System.Linq.Expressions.Expression<System.Func<OrcamentoIndustria, object>> pOrderBy = null)
        {
            // The filter comes from the inherited GetFilter, so the specification and informacao
            // rules are applied there.
            var find = Collection.Aggregate()
                .Match(GetFilter(specification, informacao))
                .Lookup(AggregateEx.CollectionName<Pessoa>(), "PessoaReferencia", "_id", "Pessoa")
                .Unwind("Pessoa", new AggregateUnwindOptions<OrcamentoIndustria>() { PreserveNullAndEmptyArrays = true })
                .As<OrcamentoIndustria>();

            List<OrcamentoIndustria> ret;
            if (HelperObject.IsNull(pOrderBy))
            {
                // With no order, page contents follow the server's natural order. For example,
                // pagina 3 and tamanho 20 skip 40 and return up to 20.
                ret = await find
                .Skip(tamanho * (pagina - 1))
                .Limit(tamanho)
                .ToListAsync();
            }
            
            else
                ret = await find
                .Sort(pSort == SortType.Ascending ? Builders<OrcamentoIndustria>.Sort.Ascending(pOrderBy) : Builders<OrcamentoIndustria>.Sort.Descending(pOrderBy))
                .Skip(tamanho * (pagina - 1))
                .Limit(tamanho)
                .ToListAsync();
            

            // The page carries the requested number and size, not a total count.
            return new Page<OrcamentoIndustria>(pagina, tamanho, ret);
        }
    }
}
