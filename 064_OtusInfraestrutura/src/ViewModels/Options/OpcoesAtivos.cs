/*
 * Unpaged "Ativos" option, the counterpart of the inactive one, that asks
 * TService.PesquisarAtivosAsync for the TDto matching the typed text.
 */
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class
		EntityAtivosSemPaginacao<TDto, TService> : OpcaoSemPaginacao, IEntityAtivosSemPaginacao<TDto, TService>
		where TDto : class where TService : IResultado<TDto>
	{
		private readonly IWService _service;
		public EntityAtivosSemPaginacao(IWService service) => _service = service;

		protected override async Task<object> ExecutarPesquisa()
		{
			// No page or size is sent, so the service's whole result comes back as one object.
			var teste = await _service.Canal<TService, Task<System.Collections.Generic.IEnumerable<TDto>>>(x => x.PesquisarAtivosAsync(Informacao));
			return teste;
		}

		public override string Descricao => "Ativos";
	}
}
