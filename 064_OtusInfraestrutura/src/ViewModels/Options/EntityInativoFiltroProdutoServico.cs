/*
 * Filter option for searching inactive products and services by TipoProdutoServico. Unlike the
 * enum-typed lists in the sibling filters, this one stores each choice as an int. ExecutarPesquisa
 * passes that int straight into PesquisaProdutoServicoDto together with the typed text, the page
 * and RegistrosPorPagina.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Entities;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
	public class EntityInativoFiltroProdutoServico<TDto, TService> : EntityOpcao, IEntityInativosFiltroProdutoServico<TDto, TService>
		where TDto : class
		where TService : IProdutoServicoModuleService
	{
		public EntityInativoFiltroProdutoServico(IWService service)
			: base(service)
		{
			var lista = new List<KeyValuePair<string, int>>();
			// Each pair from HelperEnum is converted: the label is lowercased and the enum value
			// is cast to int, so a label like "ABC" is shown as "abc".
			lista.AddRange(HelperEnum.ObterParDeValores<TipoProdutoServico>().Select(t => new KeyValuePair<string, int>(t.Key.ToLower(), (int)t.Value)));

			Tipos = new Lista<KeyValuePair<string, int>>();
			Tipos.Adicionar(lista);
			// PosicionarNoPrimeiro sets the starting selection that ExecutarPesquisa reads.
			Tipos.PosicionarNoPrimeiro();
		}

		public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }

		public override string Descricao { get { return "inativos"; } }

		protected async override Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			PesquisaDto objetoPesquisa = new PesquisaDto();
			objetoPesquisa.Informacao = new PesquisaProdutoServicoDto { TipoProdutoServico = Tipos.ItemSelecionado.Value, Informacao = Informacao };
			objetoPesquisa.Pagina = pagina;
			objetoPesquisa.Tamanho = RegistrosPorPagina;

			return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarInativosAsync(objetoPesquisa));
		}
	}
}
