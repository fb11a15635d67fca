/*
 * Builds one TributacaoMunicipal per result row and attaches its CstIss. The CstIss candidates are
 * gathered from all rows by the CstIss projection before the loop, then matched to each row by Id.
 * Rows are not deduplicated, so a repeated tax row yields repeated objects.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTributacaoMunicipal : MapperProjection<TributacaoMunicipal>
    {
        private readonly Base.TributacacoesMunicipais.MapperProjectionCstIss _mapperProjectionCstIss;

        public MapperProjectionTributacaoMunicipal()
        {
            _mapperProjectionCstIss = new Base.TributacacoesMunicipais.MapperProjectionCstIss();
        }
        public override IEnumerable<TributacaoMunicipal> Map(IEnumerable<object[]> allObjs)
        {
            var tributacoesMunicipais = new List<TributacaoMunicipal>();

            var lookupCstsIss = _mapperProjectionCstIss.Get(allObjs);

            foreach (var objs in allObjs)
            {
                var tributacaoMunicipal = objs.To<TributacaoMunicipal>();

                // Linear search by CstIssId; when no CstIss with that Id was found in the rows,
                // CstIss is left null.
                tributacaoMunicipal.CstIss = lookupCstsIss.FirstOrDefault(c => c.Id == tributacaoMunicipal.CstIssId);

                tributacoesMunicipais.Add(tributacaoMunicipal);
            }

            return tributacoesMunicipais;
        }
    }
}
