/*
 * For Transporte, pairs a plain SqlSelect<Transporte> with raw SQL that finds DICAMPO custom
 * columns in the Firebird catalog and then reads them alongside CODIGO.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class TransporteQuery : Query<Transporte>
    {
        public override SqlSelect<Transporte> SqlQuery()
        {
            var query = new SqlSelect<Transporte>("");
            return query;
        }

        public string SqlFieldsCampoPersonalizadoQuery()
        {
            // The TRANSPORTE match relies on the table having been created with an unquoted name.
            return $"SELECT RDB$FIELD_NAME as NomeCampo FROM RDB$RELATION_FIELDS WHERE RDB$FIELD_NAME containing('DICAMPO') and RDB$RELATION_NAME = '{"Transporte".ToUpper()}'";
        }

        public string SqlInformacaoCampoPersonalizadoQuery(IEnumerable<NomePersonalizado> fields)
        {
            // Example: a single field DICAMPO3 gives "select CODIGO, DICAMPO3 from Transporte".
            return $"select CODIGO, {string.Join(",", fields.Select(f => f.NomeCampo))} from {"Transporte"}";
        }
    }
}
