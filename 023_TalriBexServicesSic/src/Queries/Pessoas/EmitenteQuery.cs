/*
 * Implements Query<Emitente>, but EmitenteService reads the emitter through
 * CadastrosQuery.Emitente instead of this class.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.ServicesSic.Queries.Base;

namespace TalriBex.ServicesSic.Queries.Pessoas
{
	public class EmitenteQuery : Query<Emitente>
	{
		public override SqlSelect<Emitente> SqlQuery()
		{
			return new SqlSelect<Emitente>("");
		}
	}
}
