/*
 * Builds a bare SqlSelect<Cliente> and two raw Firebird SQL strings for the custom columns of
 * Cliente: one lists those columns and the other reads them per CODIGO.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class ClienteQuery : Query<Cliente>
    {
        public override SqlSelect<Cliente> SqlQuery()
        {
            var query = new SqlSelect<Cliente>("");
            return query;
        }

        public string SqlFieldsCampoPersonalizadoQuery()
        {
            // Firebird stores unquoted names in upper case in RDB$RELATION_NAME, hence the
            // ToUpper, and CONTAINING matches DICAMPO anywhere in the column name.
            return $"SELECT RDB$FIELD_NAME as NomeCampo FROM RDB$RELATION_FIELDS WHERE RDB$FIELD_NAME containing('DICAMPO') and RDB$RELATION_NAME = '{"Cliente".ToUpper()}'";
        }

        public string SqlInformacaoCampoPersonalizadoQuery(IEnumerable<NomePersonalizado> fields)
        {
            // Example: DICAMPO1 and DICAMPO2 yield "select CODIGO, DICAMPO1,DICAMPO2 from
            // Cliente".
            return $"select CODIGO, {string.Join(",", fields.Select(f=> f.NomeCampo))} from {"Cliente"}";
        }
    }
}
