/*
 * Filter option for searching inactive return records. The constructor fills a selectable list
 * with every name/value pair HelperEnum yields for TipoDevolucaoPesquisa. ExecutarPesquisa later
 * reads the selected pair to build the search request sent through the service channel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Entities;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
	public class EntityInativoFiltroDevolucao<TDto, TService> : EntityOpcao, IEntityInativosFiltroDevolucao<TDto, TService>
		where TDto : class
		where TService : IDevolucaoModuleService
	{
		public EntityInativoFiltroDevolucao(IWService service)
			: base(service)
		{
			OpcoesTipo = new Lista<KeyValuePair<string, TipoDevolucaoPesquisa>>();
			OpcoesTipo.Adicionar(HelperEnum.ObterParDeValores<TipoDevolucaoPesquisa>());
			// PosicionarNoUltimo sets the starting position. Whatever item it leaves selected is
			// what ExecutarPesquisa sends as TipoDevolucao.
			OpcoesTipo.PosicionarNoUltimo();
		}

		public Lista<KeyValuePair<string, TipoDevolucaoPesquisa>> OpcoesTipo
		{
			get { return GetProperty(() => OpcoesTipo); }
			set { SetProperty(() => OpcoesTipo, value); }
		}

		public override string Descricao { get { return "inativos"; } }

		protected async override Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			PesquisaDto objetoPesquisa = new PesquisaDto();
			// The search payload pairs the chosen enum value with the free text in Informacao. The
			// page number and RegistrosPorPagina travel on the outer PesquisaDto.
			objetoPesquisa.Informacao = new PesquisaDevolucaoDto { TipoDevolucao = OpcoesTipo.ItemSelecionado.Value, Informacao = Informacao };
			objetoPesquisa.Pagina = pagina;
			objetoPesquisa.Tamanho = RegistrosPorPagina;

			return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarInativosAsync(objetoPesquisa));
		}
	}
}
