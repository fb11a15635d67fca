/*
 * Builds one ClFiscal per distinct code from joined rows whose first element is a ClFiscal. A
 * helper mapper extracts percentage records from the same rows, and each classification receives
 * those whose Codigo matches its own.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Mappers.Base.TribtacoesEstaduais;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionTributacaoEstadual : MapperProjection<ClFiscal>
    {
        private readonly MapperProjectionPercentualEstadual _mapperProjectionPercentualEstadual;

        public MapperProjectionTributacaoEstadual()
        {
            _mapperProjectionPercentualEstadual = new MapperProjectionPercentualEstadual();
        }

        public override IEnumerable<ClFiscal> Map(IEnumerable<object[]> allObjs)
        {
            var grupos = new List<ClFiscal>();

            var percentuais = _mapperProjectionPercentualEstadual.Get(allObjs);

            // Several rows can share a code, so only the first row per code is kept. For example,
            // three rows with one code yield a single ClFiscal carrying all percentages for that
            // code.
            foreach (var c in allObjs.GroupBy(trib => ((ClFiscal)trib[0]).Codigo).Select(x => x.FirstOrDefault()))
            {
                var grupo = c.To<ClFiscal>();
                grupo.Percentuais = percentuais.Where(x => x.Codigo == grupo.Codigo).ToList();
                grupos.Add(grupo);
            }
            return grupos;
        }
    }
}
