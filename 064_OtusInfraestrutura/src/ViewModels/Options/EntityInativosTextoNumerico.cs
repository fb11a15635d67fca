/*
 * Paged "Inativos" search that pairs the typed text with an optional numeric parameter in a
 * PesquisaDto for TService.PesquisarAvancadoAsync. SetarParametroPersonalizado has to run before a
 * search for its number to be used.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class
		EntityInativosTextoNumerico<TDto, TService> : EntityOpcao, IEntityInativos<TDto, TService>
		where TDto : class where TService : IPesquisaAvancadaService
	{
		private ParametroNumerico _parametroPersonalizado;

		public EntityInativosTextoNumerico(IWService service) : base(service) {}

		protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			// Ativo is fixed to false for this inactive option, and with no numeric parameter set,
			// Numerico falls back to 0.
			var pesquisaPersonalizada = new PesquisaDto
			{
				Informacao = new TextoNumericoDto
				{
					Ativo = false,
					Texto = Informacao,
					Numerico = _parametroPersonalizado?.Valor ?? decimal.Zero
				},

				Tamanho = RegistrosPorPagina,
				Pagina = pagina
			};

			var teste = await _service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisaPersonalizada));
			return teste;
		}

		public override void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado)
		{
			// Any parameter that is not a ParametroNumerico becomes null through the as-cast, so
			// later searches send 0.
			_parametroPersonalizado = parametroPersonalizado as ParametroNumerico;
		}

		public override string Descricao => "Inativos";
	}
}
