/*
 * Reads payable and receivable installments joined with client and payment-method data. It turns
 * them into PagarReceber entries through PagarReceberLista, using the people and accounts passed
 * in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.PagarReceber;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class PagamentoRecebimentoService : IPagamentoRecebimentoService
	{
		private readonly SqlServerContext _sqlServerContext;
		/// <summary>
		/// Unlike the other services, this cache is an instance field, so it lasts only as long as
		/// this service object. It starts as an empty list, so no null check is needed.
		/// </summary>
		private IEnumerable<Parcela> _parcelas = new List<Parcela>();

		public PagamentoRecebimentoService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<IEnumerable<Parcela>> ObterParcelas()
		{
			// An empty query result leaves the list empty, so the next call queries again.
			if (_parcelas.Any())
				return _parcelas;

			_parcelas = await _sqlServerContext.QueryManyAsync<Parcela>(CadastrosQuery.PagarReceber);
			return _parcelas;
		}

		public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(
			IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas)
		{
			// Reuses the cached installments, but a new PagarReceberLista is built on every call.
			var parcelas = await ObterParcelas();

			var listaPagamentoRecebimento = new PagarReceberLista();
			listaPagamentoRecebimento.AdicionarPagamentosRecebimentos(parcelas, pessoas, contas);
			return listaPagamentoRecebimento.PagamentosRecebimentos;
		}
	}
}
