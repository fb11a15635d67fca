/*
 * Paged "Inativos" search that pairs the typed text with an optional reference string in a
 * PesquisaDto for TService.PesquisarAvancadoAsync. SetarParametroPersonalizado has to run before a
 * search for its reference to be used.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class
		EntityInativosTextoReferencia<TDto, TService> : EntityOpcao, IEntityInativos<TDto, TService>
		where TDto : class where TService : IPesquisaAvancadaService
	{
		private ParametroReferencia _parametroPersonalizado;

		public EntityInativosTextoReferencia(IWService service) : base(service) {}

		protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			// Ativo is fixed to false for this inactive option, and with no reference parameter
			// set, an empty string is sent.
			var pesquisaPersonalizada = new PesquisaDto
			{
				Informacao = new TextoReferenciaDto
				{
					Ativo = false,
					Texto = Informacao,
					Referencia = _parametroPersonalizado?.Referencia ?? string.Empty
				},

				Tamanho = RegistrosPorPagina,
				Pagina = pagina
			};

			var teste = await _service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisaPersonalizada));
			return teste;
		}

		public override void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado)
		{
			// Any parameter that is not a ParametroReferencia becomes null through the as-cast, so
			// later searches send an empty reference.
			_parametroPersonalizado = parametroPersonalizado as ParametroReferencia;
		}

		public override string Descricao => "Inativos";
	}
}
