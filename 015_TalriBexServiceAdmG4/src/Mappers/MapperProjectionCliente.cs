/*
 * Builds Cliente objects from result rows, drops rows whose Codigo is "00000" or whose Nome is
 * empty, and gives each kept client the custom-field dictionary whose CODIGO entry equals its
 * Codigo. Clients are returned in input order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCliente : MapperProjection<Cliente>
    {
        /// <summary>
        /// Custom-field rows, one dictionary per record, searched linearly for every client. Each
        /// dictionary's CODIGO value must cast to string, or the comparison throws.
        /// </summary>
        private readonly IEnumerable<IDictionary<string, object>> _informacoesCamposPersonalizados;
        public MapperProjectionCliente(IEnumerable<IDictionary<string, object>> informacoesCamposPersonalizados )
        {
            _informacoesCamposPersonalizados = informacoesCamposPersonalizados;
        }


        public override IEnumerable<Cliente> Map(IEnumerable<object[]> allObjs)
        {
            var clientes = new List<Cliente>();

            foreach (var cliente in allObjs.Select(objs => objs.To<Cliente>()))
            {
                if (cliente.Codigo == "00000" || cliente.Nome.IsNullOrEmpty())
                    continue;

                // Null when no dictionary matches; when several share the code, the first one
                // wins.
                cliente.InformacoesCamposPersonalizados = _informacoesCamposPersonalizados.FirstOrDefault(i =>
                    (string)i["CODIGO"] == cliente.Codigo);

                clientes.Add(cliente);

            }

            return clientes;
        }
    }
}
