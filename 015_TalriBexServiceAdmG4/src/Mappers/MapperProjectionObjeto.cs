/*
 * Converts raw rows into Objeto instances and drops those with an empty Descricao. Each remaining
 * object gets the custom field definitions plus its own row of custom field values, matched by
 * code.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionObjeto : MapperProjection<Objeto>
    {
        #region Objetos
        private readonly IEnumerable<CampoPersonalizado> _campoPersonalizados;
        /// <summary>
        /// Each dictionary is one row of custom field values, identified by its CODIGO entry.
        /// </summary>
        private readonly IEnumerable<IDictionary<string, object>> _informacoesCamposPersonalizados;
        #endregion

        #region Construtor
        public MapperProjectionObjeto(IEnumerable<CampoPersonalizado> campoPersonalizados, IEnumerable<IDictionary<string, object>> informacoesCamposPersonalizados)
        {
            _campoPersonalizados = campoPersonalizados;
            _informacoesCamposPersonalizados = informacoesCamposPersonalizados;
        }
        #endregion

        #region Metodos
        public override IEnumerable<Objeto> Map(IEnumerable<object[]> allObjs)
        {
            var objetos = new List<Objeto>();

            // Every row is converted before the Descricao test, so each one goes through To even
            // if it is then discarded.
            foreach (var objeto in allObjs.Select(objs => objs.To<Objeto>()).Where(o => o.Descricao.IsNotNullOrEmpty()))
            {
                // The CODIGO entry is cast to string and compared with Codigo; when no row
                // matches, FirstOrDefault passes null.
                objeto.GerarInformacaoCampoPersonalizado(_campoPersonalizados, _informacoesCamposPersonalizados.FirstOrDefault(i => (string)i["CODIGO"] == objeto.Codigo));

                objetos.Add(objeto);
            }
                
            return objetos;
        }
        #endregion
    }
}
