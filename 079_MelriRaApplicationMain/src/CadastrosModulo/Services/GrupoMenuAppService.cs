/*
 * Runs CRUD for quick-menu groups and keeps a shared pool of free-text menu predefinitions up to
 * date. Searches filter by active or inactive state, then by group type, and always sort
 * ascending. When a list of groups is projected, every referenced price table is fetched in one
 * query and attached to each group. Adding, updating or calling AtualizarDto saves the group's
 * selected predefinitions, each one separately. ObterDto offers all stored predefinition
 * descriptions to a new DTO.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.CommonModulo;
using MelriRa.Application.Core.Extensions;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Common.Menu;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class GrupoMenuAppService : CrudAppService<GrupoMenu, GrupoMenuRapidoDto>, IGrupoMenuAppService
	{
		private readonly IRepositoryBaseWrite<PredefinicaoMenuRapido> _predefinicaoMenuRepositoryWrite;
		private readonly IRepositoryRead<PredefinicaoMenuRapido> _predefinicaoMenuRepositoryRead;
		/// <summary>
		/// This is the same read repository handed to the base class, kept here for the direct
		/// queries in Pesquisar and AtualizarDto.
		/// </summary>
		private readonly IRepositoryRead<GrupoMenu> _grupoMenuRepositoryRead;
		private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

		public GrupoMenuAppService(IRepositoryRead<GrupoMenu> grupoMenuRepositoryRead,
			IRepositoryWrite<GrupoMenu> grupoMenuRepositoryWrite,
			IRepositoryBaseWrite<PredefinicaoMenuRapido> predefinicaoMenuRepositoryWrite,
			IRepositoryRead<PredefinicaoMenuRapido> predefinicaoMenuRepositoryRead,
			ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead)
			: base(grupoMenuRepositoryRead, grupoMenuRepositoryWrite)
		{
			_predefinicaoMenuRepositoryWrite = predefinicaoMenuRepositoryWrite;
			_predefinicaoMenuRepositoryRead = predefinicaoMenuRepositoryRead;
			_tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
			_grupoMenuRepositoryRead = grupoMenuRepositoryRead;
		}

		/// <summary>
		/// pesquisa.Informacao must be a PesquisaGrupoMenuDto. Otherwise the as cast yields null
		/// and reading TipoGrupoMenu throws NullReferenceException. The inner Informacao is the
		/// text search term.
		/// </summary>
		public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa)
		{
			var parametros = pesquisa.Informacao as PesquisaGrupoMenuDto;

			return await Pesquisar(GrupoMenuSpecification.PorTipo(EntitySpecification<GrupoMenu>.Ativo(), parametros.TipoGrupoMenu), parametros.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
		}

		public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa)
		{
			var parametros = pesquisa.Informacao as PesquisaGrupoMenuDto;

			return await Pesquisar(GrupoMenuSpecification.PorTipo(EntitySpecification<GrupoMenu>.Inativo(), parametros.TipoGrupoMenu), parametros.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
		}

		/// <summary>
		/// Page number and size pass through unchanged. The page's items are projected by the list
		/// overload of Projetar, so their price tables are resolved too.
		/// </summary>
		protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<GrupoMenu> specification, string informacao, short pagina, short tamanho)
		{
            var page = await _grupoMenuRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Ascending);
            return PaginaProjection.ProjectedAsDto(page, Projetar(page.Lista));
		}

		public override async Task<GrupoMenuRapidoDto> Adicionar(GrupoMenuRapidoDto dto)
		{
			// The base add runs first, so predefinitions are only saved if it completes without
			// throwing.
			var result = await base.Adicionar(dto);

			AdicionarPredefinicoesMenu(dto.PredefinicoesSelecionadas.ToListEmptyWhenNull());

			return result;
		}

		public override async Task<GrupoMenuRapidoDto> Atualizar(GrupoMenuRapidoDto dto)
		{
			var result = await base.Atualizar(dto);

			// The returned DTO carries the caller's TabelaPreco, replacing whatever the base
			// update produced.
			result.TabelaPreco = dto.TabelaPreco;

			AdicionarPredefinicoesMenu(dto.PredefinicoesSelecionadas.ToListEmptyWhenNull());

			return result;
		}

		/// <summary>
		/// For an existing group, the stored record is reloaded by Id and only the caller's
		/// TabelaPreco is kept. Other edits are dropped, including the caller's predefinition
		/// selection. ObjectId.Parse throws FormatException if the Id is not a valid ObjectId
		/// string. The group itself is not written here.
		/// </summary>
		public async Task<GrupoMenuRapidoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, GrupoMenuRapidoDto dto)
		{
			if (!dto.IsTransient())
			{
				var dtoCarregado = GrupoMenuProjection.ProjectedAsDto(_grupoMenuRepositoryRead.Find(EntitySpecification<GrupoMenu>.PorId(ObjectId.Parse(dto.Id))).FirstOrDefault());
				dtoCarregado.TabelaPreco = dto.TabelaPreco;
				dto = dtoCarregado;
			}

			AdicionarPredefinicoesMenu(dto.PredefinicoesSelecionadas.ToListEmptyWhenNull());

			return await PreencherDto(dto);
		}

		protected override GrupoMenu Morfar(GrupoMenuRapidoDto dto)
		{
			return GrupoMenuProjection.Morfar(dto);
		}

		protected override GrupoMenuRapidoDto Projetar(GrupoMenu objeto)
		{
			return GrupoMenuProjection.ProjectedAsDto(objeto);
		}

		protected override IEnumerable<GrupoMenuRapidoDto> Projetar(IEnumerable<GrupoMenu> lista)
		{
			// A single GetIn query fetches all price tables referenced by the listed groups. Each
			// group then gets its own array of those tables to pick from in SetarTabelaPreco.
			var tabelasPreco = _tabelaPrecoRepositoryRead.GetIn(x => x.Id, lista.Select(x => x.TabelaPrecoReferencia));

			return GrupoMenuProjection.ProjectedAsCollectionDto(lista.Select(x => x.SetarTabelaPreco(tabelasPreco.ToArray())));
		}

		public Task<GrupoMenuRapidoDto> PreencherDto(GrupoMenuRapidoDto dto)
		{
			return Task.Factory.StartNew(() => dto);
		}

		public Task<GrupoMenuRapidoDto> ObterDto()
		{
			return Task.Factory.StartNew(() =>
			{
				var dto = new GrupoMenuRapidoDto();

				// Every stored predefinition is read, and only the descriptions are copied to the
				// DTO.
				var predefinicoes = _predefinicaoMenuRepositoryRead.Find(EntityBaseSpecification<PredefinicaoMenuRapido>.All());
				dto.PredefinicoesCadastradas = new List<string>(predefinicoes.Select(x=>x.Descricao));

				return dto;
			});
		}

		/// <summary>
		/// Each description is created and added on its own. Any exception is swallowed, so one
		/// failure does not stop the rest and is never reported to the caller.
		/// </summary>
		private void AdicionarPredefinicoesMenu(IEnumerable<string> observacoes)
		{
			foreach (var observacao in observacoes)
			{
				try
				{
					_predefinicaoMenuRepositoryWrite.Add(PredefinicaoMenuRapido.Criar(observacao));
				}
				catch (System.Exception)
				{
				}
			}
		}
	}
}
