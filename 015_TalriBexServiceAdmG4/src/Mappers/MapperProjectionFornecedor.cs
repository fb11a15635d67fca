/*
 * Converts result rows to Fornecedor objects and skips any with an empty Nome. Each kept supplier
 * gets the custom-field dictionary whose CODIGO entry equals its Codigo, and suppliers are
 * returned in input order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionFornecedor : MapperProjection<Fornecedor>
    {
        private readonly IEnumerable<IDictionary<string, object>> _informacoesCamposPersonalizados;

        public MapperProjectionFornecedor(IEnumerable<IDictionary<string, object>> informacoesCamposPersonalizados)
        {
            _informacoesCamposPersonalizados = informacoesCamposPersonalizados;
        }

        public override IEnumerable<Fornecedor> Map(IEnumerable<object[]> allObjs)
        {
            var fornecedores = new List<Fornecedor>();

            foreach (var fornecedor in allObjs.Select(objs => objs.To<Fornecedor>()))
            {
                if(fornecedor.Nome.IsNullOrEmpty())
                    continue;

                // Linear search over all custom-field rows for each supplier. It yields null when
                // nothing matches and the first dictionary when several do; the CODIGO value must
                // cast to string.
                fornecedor.InformacoesCamposPersonalizados = _informacoesCamposPersonalizados.FirstOrDefault(i=> (string)i["CODIGO"] == fornecedor.Codigo);

                fornecedores.Add(fornecedor);
            }

            return fornecedores;
        }
    }
}
