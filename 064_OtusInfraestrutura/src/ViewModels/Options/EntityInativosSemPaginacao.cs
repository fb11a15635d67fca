/*
 * Unpaged "Inativos" option that keeps its own IWService and asks TService.PesquisarInativosAsync
 * for the inactive TDto matching the typed text.
 */
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class
		EntityInativosSemPaginacao<TDto, TService> : OpcaoSemPaginacao, IEntityInativosSemPaginacao<TDto, TService>
		where TDto : class where TService : IResultado<TDto>
	{
		private readonly IWService _service;
		public EntityInativosSemPaginacao(IWService service) => _service = service;

		protected override async Task<object> ExecutarPesquisa()
		{
			// Only Informacao is sent, with no page or size, so the whole sequence comes back as
			// one object.
			var teste = await _service.Canal<TService, Task<System.Collections.Generic.IEnumerable<TDto>>>(x => x.PesquisarInativosAsync(Informacao));
			return teste;
		}

		public override string Descricao => "Inativos";
	}
}
