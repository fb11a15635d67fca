/*
 * Reads payment methods from the application service and converts each into a Persistent
 * FormaPagamento keyed by its source Id. It saves such lists through the write repository. A
 * completed non-empty save then hands InformacaoSalva one FormaPagamentoDb per item, pairing the
 * object's Id string with the Persistent's Identificador.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Entities.GeralAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using FormaPagamentoConversao = TalriBex.Framework.Models.PagamentosRecebimentos.FormaPagamentoConversao;

namespace TalriBex.Framework.Services
{
	public class MontarFormaPagamentoService : IMontarFormaPagamentoService
	{
		private readonly IFormaPagamentoAppService _formaPagamentoAppService;
		private readonly IRepositoryBaseWrite<FormaPagamento> _formaPagamentoRepositoryWrite;

		public MontarFormaPagamentoService(IFormaPagamentoAppService formaPagamentoAppService,
			IRepositoryBaseWrite<FormaPagamento> formaPagamentoRepositoryWrite)
		{
			_formaPagamentoAppService = formaPagamentoAppService;
			_formaPagamentoRepositoryWrite = formaPagamentoRepositoryWrite;
		}

		private FormaPagamento RetornaObjetoFormaPagamento(FormaPagamentoConversao formaPagamentoConversao) =>
			formaPagamentoConversao.RetornaObjetoFormaPagamento();

		public async Task<IEnumerable<Persistent<FormaPagamento>>> MontarListaFormasPagamento()
		{
			var formasPagamento = await _formaPagamentoAppService.ObterListaDeFormasPagamento();
			var formasPagamentoDomain = Enumerable.Empty<Persistent<FormaPagamento>>();
			// ToList inside the StartNew task makes the conversion run on that task rather than
			// lazily at the caller. Awaiting the task before returning ensures the reassigned list
			// is what gets returned.
			await Task.Factory.StartNew(() =>
			{
				formasPagamentoDomain = formasPagamento.Select(PreencherObjetoFormaPagamento).ToList();
			});
			return formasPagamentoDomain;
		}

		public async Task SalvarListaFormasPagamento(IEnumerable<Persistent<FormaPagamento>> formasPagamento)
		{
			// Empty input returns before any write or registration.
			if(!formasPagamento.Any()) return;
			
            // The objects are materialized into a list before AddAsync. Registration below runs
            // only after the write completes, so a failed write records nothing.
            await _formaPagamentoRepositoryWrite.AddAsync(formasPagamento.Select(p => p.Obj).ToList());

			InformacaoSalva.Init().CarregarFormasPagamento(formasPagamento
				.Select(p => new { persistent =  p, pessoa = p.Obj.To<FormaPagamento>() })
				.Select(persistent => new FormaPagamentoDb(persistent.pessoa.Id.ToString(),
					persistent.persistent.Identificador)).ToList());
		}

		private Persistent<FormaPagamento>
			PreencherObjetoFormaPagamento(FormaPagamentoConversao formaPagamentoConversao) =>
			new Persistent<FormaPagamento>(formaPagamentoConversao.Id,
				RetornaObjetoFormaPagamento(formaPagamentoConversao));
	}
}
