/*
 * Loads account movements from Bcmovimento and keeps them in a static field, so later calls from
 * any instance return the same sequence without querying again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.PagarReceber;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class MovimentoContaServiceService : IMovimentoContaService
	{
		private readonly SqlServerContext _sqlServerContext;
		/// <summary>
		/// Static, so the cache is shared by every instance for the life of the process.
		/// </summary>
		private static IEnumerable<MovimentoConta> _movimentosContaa;

		public MovimentoContaServiceService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<IEnumerable<MovimentoConta>> ObterMovimentosConta()
		{
			// A null or empty cache is not treated as loaded, so an empty table is queried again
			// on every call.
			if (_movimentosContaa != null && _movimentosContaa.Any())
				return _movimentosContaa;

			_movimentosContaa = await _sqlServerContext.QueryManyAsync<MovimentoConta>(CadastrosQuery.MovimentosConta);
			return _movimentosContaa;
		}
	}
}
