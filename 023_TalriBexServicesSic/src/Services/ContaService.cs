/*
 * Loads accounts from Bcaixas once and caches them in a static field. Each account is numbered in
 * result order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.PagarReceber;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Linq;

namespace TalriBex.ServicesSic.Services
{
	public class ContaService : IContaService
	{
		private readonly SqlServerContext _sqlServerContext;
		/// <summary>
		/// Static, so every ContaService instance shares this cache for the life of the process.
		/// </summary>
		private static IEnumerable<Conta> _contas;

		public ContaService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<IEnumerable<Conta>> ObterContas()
		{
			// Only a non-empty result counts as cached; an empty load queries again on the next
			// call.
			if (_contas != null && _contas.Any())
				return _contas;

			_contas = await _sqlServerContext.QueryManyAsync<Conta>(CadastrosQuery.Conta);

			// Ids follow result order, e.g. three rows get 1, 2 and 3.
			var id = 1;
			foreach (var conta in _contas)
			{
				conta.Id = id;
				id++;
			}

			return _contas;
		}
	}
}
