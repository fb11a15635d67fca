/*
 * Gives Fornecedor a plain SqlSelect plus two raw SQL strings. The NomeCampo alias in the catalog
 * query matches the property the second method reads, so the first query's rows supply the names
 * the second one splices in.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class FornecedorQuery : Query<Fornecedor>
    {
        public override SqlSelect<Fornecedor> SqlQuery()
        {
            var query = new SqlSelect<Fornecedor>("");
            return query;
        }

        public string SqlFieldsCampoPersonalizadoQuery()
        {
            // Lists only columns on table FORNECEDOR whose names contain DICAMPO.
            return $"SELECT RDB$FIELD_NAME as NomeCampo FROM RDB$RELATION_FIELDS WHERE RDB$FIELD_NAME containing('DICAMPO') and RDB$RELATION_NAME = '{"Fornecedor".ToUpper()}'";
        }

        public string SqlInformacaoCampoPersonalizadoQuery(IEnumerable<NomePersonalizado> fields)
        {
            // Every Fornecedor row comes back because the string has no WHERE clause, and CODIGO
            // is always the first column.
            return $"select CODIGO, {string.Join(",", fields.Select(f => f.NomeCampo))} from {"Fornecedor"}";
        }
    }
}
