/*
 * Builds PercentualEstadual objects, one per Id, from query rows. Map then links each one to the
 * TributacaoCst, TributacaoCsosn and Uf objects passed to it, matched by foreign-key Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionPercentualEstadual : MapperBaseProjection<PercentualEstadual>
    {

        public override IEnumerable<PercentualEstadual> Get(IEnumerable<object[]> allObjs)
        {
            // OfType skips nulls, so a row without this entity adds nothing to the result.
            return allObjs.SelectMany(x => x).OfType<PercentualEstadual>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Each reference is picked by comparing the candidate's Id with the matching foreign-key
        /// property. The instance passed in is changed in place and then returned.
        /// </summary>
        public override PercentualEstadual Map(PercentualEstadual percentualEstadual, params object[] objects)
        {
            percentualEstadual.TributacaoCst = objects.To<TributacaoCst>(x => x.Id == percentualEstadual.TributacaoCstId);
            percentualEstadual.TributacaoCsosn = objects.To<TributacaoCsosn>(x => x.Id == percentualEstadual.TributacaoCsosnId);
            percentualEstadual.Uf = objects.To<Uf>(x => x.Id == percentualEstadual.UfId);

            return percentualEstadual;
        }
    }
}
