/*
 * Read repository for Hospedagem whose two Find overloads pass their arguments unchanged to the
 * base repository, while lookup by identifier queries the collection directly.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class HospedagemRepositoryRead : RepositoryRead<Hospedagem>, IHospedagemRepositoryRead
    {
        #region Public Methods

        /// <summary>
        /// The defaults are page 1, int.MaxValue as the page size, ascending order and no ordering
        /// expression.
        /// </summary>
        public override async Task<IPage<Hospedagem>> Find(ISpecification<Hospedagem> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<System.Func<Hospedagem, object>> pOrderBy = null)
        {
            return await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
        }

        public override System.Collections.Generic.IEnumerable<Hospedagem> Find(ISpecification<Hospedagem> specification)
        {
            return base.Find(specification);
        }

        public override Hospedagem GetById(ObjectId id)
        {
            // The filter runs in MongoDB, and the matches are loaded into a list whose first
            // element is returned, or null when no document has this id.
            return Collection.Find(x => x.Id.Equals(id)).ToList().FirstOrDefault();
        }

        #endregion
    }
}
