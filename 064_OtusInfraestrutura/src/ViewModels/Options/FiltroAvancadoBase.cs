/*
 * Base for paged "Avançado" filters; subclasses build their own PesquisaDto in
 * ObterObjetoPesquisa, which defaults to page 1 and 30 records per page.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public abstract class FiltroAvancadoBase : OpcaoPaginacao
	{
		protected readonly IWService _service;

		protected FiltroAvancadoBase(IWService service)
		{
			_service = service;
		}

		public override string Descricao => "Avançado";
		public abstract PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30);
	}
}
