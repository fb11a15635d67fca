/*
 * Builds price tables from query rows. It keeps only tables with a positive Percentual and takes
 * one row per table Id. Each table gets the items that MapperProjectionTabelaPrecoItem extracts
 * from the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.TabelasPrecos;
using TalriBex.ServiceG5.Objects.TabelasPreco;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTabelaPreco : MapperProjection<TabelaPreco>
    {
        private readonly MapperProjectionTabelaPrecoItem _mapperProjectionTabelaPrecoItem;

        public MapperProjectionTabelaPreco()
        {
            _mapperProjectionTabelaPrecoItem = new MapperProjectionTabelaPrecoItem();
        }

        public override IEnumerable<TabelaPreco> Map(IEnumerable<object[]> allObjs)
        {
            var lstObjTabelaPreco = new List<TabelaPreco>();
            var lstTabelaPrecoItens = _mapperProjectionTabelaPrecoItem.Get(allObjs);
            // A table whose Percentual is 0 or below is skipped entirely, even if its items were
            // extracted.
            foreach (var objs in allObjs.Where(tabelaPreco => ((TabelaPreco) tabelaPreco[0]).Percentual > 0).GroupBy(tabelaPreco => ((TabelaPreco) tabelaPreco[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var objTabelaPreco = objs.To<TabelaPreco>();
                // Assigns a deferred Where, so the item filter runs each time TabelaPrecoItens is
                // enumerated. A table with no matching items gets an empty sequence, not null.
                objTabelaPreco.TabelaPrecoItens = lstTabelaPrecoItens.Where(p => p.TabelaPrecoId == objTabelaPreco.Id);
                lstObjTabelaPreco.Add(objTabelaPreco);
            }

            return lstObjTabelaPreco;
        }
    }
}
