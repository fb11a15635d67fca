/*
 * Filter option for searching inactive shift records. The constructor lists every SituacaoTurno
 * pair from HelperEnum and positions it with PosicionarNoPrimeiro, and the list is stored through
 * the base GetProperty/SetProperty pair. ExecutarPesquisa goes through Canal and calls
 * PesquisarInativosAsync on the service with no arguments, unlike the sibling filters, which build
 * a PesquisaDto.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Entities;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
	public class EntityInativoFiltroTurno<TDto, TService> : EntityOpcao, IEntityInativoFiltroTurno<TDto, TService>
		where TDto : class
		where TService : ITurnoModuleService
	{
		public EntityInativoFiltroTurno(IWService service)
			: base(service)
		{
			Situacoes = new Lista<KeyValuePair<string, SituacaoTurno>>();
			Situacoes.Adicionar(HelperEnum.ObterParDeValores<SituacaoTurno>());
			Situacoes.PosicionarNoPrimeiro();
		}

		public Lista<KeyValuePair<string, SituacaoTurno>> Situacoes
		{
			get { return GetProperty(() => Situacoes); }
			set { SetProperty(() => Situacoes, value); }
		}

		/// <summary>
		/// This description is capitalized, unlike the lowercase "inativos" used by the other
		/// inactive filters.
		/// </summary>
		public override string Descricao { get { return "Inativos"; } }

		protected async override Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarInativosAsync());
		}
	}
}
