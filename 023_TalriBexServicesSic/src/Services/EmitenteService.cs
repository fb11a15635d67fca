/*
 * Reads the emitter's tax-regime column from Ljcadlojas through QueryAsync. Nothing is cached, so
 * each call queries the database again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class EmitenteService : IEmitenteService
	{
		private readonly SqlServerContext _sqlServerContext;

		public EmitenteService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<Emitente> ObterEmitente()
		{
			return await _sqlServerContext.QueryAsync<Emitente>(CadastrosQuery.Emitente);
		}
	}
}
