/*
 * Loads clients, except code '00001', together with their municipality code, and caches them in a
 * static field shared by every instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class PessoaService : IPessoaService
	{
		private readonly SqlServerContext _sqlServerContext;
		private static IEnumerable<Pessoa> _pessoas;

		public PessoaService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<IEnumerable<Pessoa>> ObterPessoas()
		{
			// An empty result is not treated as cached, so the next call queries again.
			if (_pessoas != null && _pessoas.Any())
				return _pessoas;

			_pessoas = await _sqlServerContext.QueryManyAsync<Pessoa>(CadastrosQuery.Pessoa);

			return _pessoas;
		}
	}
}
