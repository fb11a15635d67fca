/*
 * Paged "Inativos" search option whose results come from TService.PesquisarInativosAsync.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class
		EntityInativos<TDto, TService> : EntityOpcao, IEntityInativos<TDto, TService>
		where TDto : class where TService : IPesquisarInativos
	{
		public EntityInativos(IWService service) : base(service) {}

		protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			// Sends the typed text, the page (1 unless given) and RegistrosPorPagina, then awaits
			// the page the service call returns.
			var teste = await _service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarInativosAsync(Informacao, pagina, RegistrosPorPagina));
			return teste;
		}

		public override string Descricao => "Inativos";
	}
	
}
