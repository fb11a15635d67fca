/*
 * Implements IInicializacaoService. ExecutarScriptInicializacao ignores tipoSistema and the stored
 * context and returns an already completed task.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class InicializacaoService : IInicializacaoService
	{
		private readonly SqlServerContext _sqlServerContext;

		public InicializacaoService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public Task ExecutarScriptInicializacao(string tipoSistema)
		{
			return Task.CompletedTask;
		}
	}
}
