/*
 * Filter option for searching inactive tickets with two independent selections, ticket type and
 * ticket search situation. The constructor fills both lists from HelperEnum short descriptions and
 * gives each a starting item by predicate. ExecutarPesquisa reads both selections into
 * PesquisaGerenciadorTicketDto together with the typed text, the page and RegistrosPorPagina, then
 * calls PesquisarInativosAsync on the ticket service.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
	public class EntityInativoFiltroTicket<TDto, TService> : EntityOpcao, IEntityInativosFiltroTicket<TDto, TService>
		where TDto : class
		where TService : ITicketModuleService
	{
		public EntityInativoFiltroTicket(IWService service)
			: base(service)
		{
			Tipos = new Lista<KeyValuePair<string, TipoTicket>>();
			foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<TipoTicket>())
			{
				Tipos.Adicionar(item);
			}
			// The type list starts on VendaConsumidor rather than on the first type, and the match
			// compares Int32 values.
			Tipos.Posicionar(x => (Int32)x.Value == (Int32)TipoTicket.VendaConsumidor);

			Situacoes = new Lista<KeyValuePair<string, SituacaoPesquisaTicket>>();
			foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<SituacaoPesquisaTicket>())
			{
				Situacoes.Adicionar(item);
			}
			Situacoes.Posicionar(x => (Int32)x.Value == (Int32)SituacaoPesquisaTicket.Todos);
		}

		public Lista<KeyValuePair<string, TipoTicket>> Tipos { get; protected set; }

		public Lista<KeyValuePair<string, SituacaoPesquisaTicket>> Situacoes { get; protected set; }

		public override string Descricao { get { return "inativos"; } }

		protected async override Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			PesquisaDto objetoPesquisa = new PesquisaDto();
			// The situation goes out as a plain int in SituacaoCodigo, while the type keeps its
			// TipoTicket value.
			objetoPesquisa.Informacao = new PesquisaGerenciadorTicketDto { TipoTicket = Tipos.ItemSelecionado.Value, SituacaoCodigo = (int)Situacoes.ItemSelecionado.Value, Informacao = Informacao };
			objetoPesquisa.Pagina = pagina;
			objetoPesquisa.Tamanho = RegistrosPorPagina;

			return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarInativosAsync(objetoPesquisa));
		}
	}
}
