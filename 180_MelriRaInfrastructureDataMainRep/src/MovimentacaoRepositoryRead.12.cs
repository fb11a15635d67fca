/*
 * Fetches the stored movements whose items reference any of the given supply references, and skips
 * the database query when the input is empty.
 */
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        public async Task<IEnumerable<Movimentacao>> ObterPorReferenciasAbastecimentos(IEnumerable<string> abastecimentosReferencia)
        {
            // A null or empty reference list returns an empty sequence without querying the
            // collection.
            if (!HelperIEnumerable.ToListEmptyWhenNull(abastecimentosReferencia).Any())
                return Enumerable.Empty<Movimentacao>();

            // A movement matches when at least one element of ItensBase has an
            // AbastecimentoReferencia in the list; the cast lets the expression reach that
            // subtype's field.
            var filter = Builders<Movimentacao>.Filter.ElemMatch(x => x.ItensBase, 
                                                                 i => abastecimentosReferencia.Contains(((ItemDocumentoFiscalSaidaCombustivel)i).AbastecimentoReferencia));
                                                                 
            // Every matching document is loaded into memory as a list.
            return await Collection.Find(filter).ToListAsync();
        }
    }
}
