/*
 * Converts result rows to Transporte objects and skips those with an empty Nome. Each kept carrier
 * gets the custom-field dictionary whose CODIGO entry equals its Codigo, and carriers are returned
 * in input order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionTransporte : MapperProjection<Transporte>
    {
        private readonly IEnumerable<IDictionary<string, object>> _informacoesCamposPersonalizados;

        public MapperProjectionTransporte(IEnumerable<IDictionary<string, object>> informacoesCamposPersonalizados)
        {
            _informacoesCamposPersonalizados = informacoesCamposPersonalizados;
        }

        public override IEnumerable<Transporte> Map(IEnumerable<object[]> allObjs)
        {
            var transportes = new List<Transporte>();

            foreach (var transporte in allObjs.Select(objs => objs.To<Transporte>()))
            {
                if(transporte.Nome.IsNullOrEmpty())
                    continue;

                // Linear search per carrier. The value is null when no dictionary matches and the
                // first one when several share the code; the CODIGO value must cast to string.
                transporte.InformacoesCamposPersonalizados = _informacoesCamposPersonalizados.FirstOrDefault(i =>
                    (string)i["CODIGO"] == transporte.Codigo);

                transportes.Add(transporte);
            }

            return transportes;

        }
    }
}
