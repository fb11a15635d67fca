/*
 * Follows the same three-part shape as the other custom-field queries, here for Estoque: a bare
 * SqlSelect<Estoque>, a catalog query for its DICAMPO columns, and a select of CODIGO plus those
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class EstoqueQuery : Query<Estoque>
    {
        public override SqlSelect<Estoque> SqlQuery()
        {
            var query = new SqlSelect<Estoque>("");
            return query;
        }

        public string SqlFieldsCampoPersonalizadoQuery()
        {
            // Upper-casing yields ESTOQUE, the form Firebird keeps for unquoted table names.
            return $"SELECT RDB$FIELD_NAME as NomeCampo FROM RDB$RELATION_FIELDS WHERE RDB$FIELD_NAME containing('DICAMPO') and RDB$RELATION_NAME = '{"Estoque".ToUpper()}'" ;
        }

        public string SqlInformacaoCampoPersonalizadoQuery(IEnumerable<NomePersonalizado> fields)
        {
            // A null fields sequence throws from Select. Column names are inserted verbatim and
            // joined by commas with no spaces.
            return $"select CODIGO, {string.Join(",", fields.Select(p => p.NomeCampo))} from {"Estoque"}";
        }
    }
}
