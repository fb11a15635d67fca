using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Entities;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Options
{
	/// <summary>
	/// Search option for deactivated parties, filtered by registration type. The type list depends
	/// on the DadosSistema flags read once at construction, so a flag that changes later does not
	/// change the list.
	/// </summary>
	public class EntityInativoFiltroPessoa<TDto, TService> : EntityOpcao, IEntityInativosFiltroPessoa<TDto, TService>
		where TDto : class
		where TService : IPessoaModuleService
	{
		public EntityInativoFiltroPessoa(IWService service)
			: base(service)
		{
			Tipos = new Lista<KeyValuePair<string, TipoPessoaCadastro>>();
			Tipos.Adicionar(new List<KeyValuePair<string, TipoPessoaCadastro>> { new KeyValuePair<string, TipoPessoaCadastro>("todos", TipoPessoaCadastro.Nenhum) });

			foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<TipoPessoaCadastro>())
			{
				if ((item.Value != TipoPessoaCadastro.Nenhum)
					&& (
						(item.Value != TipoPessoaCadastro.Industria || DadosSistema.IsIndustria)
						&& (item.Value != TipoPessoaCadastro.Pet || DadosSistema.IsFarmaciaOrPet)
						&& (item.Value != TipoPessoaCadastro.OticaEFarmacia || DadosSistema.IsFarmaciaOuOtica)
						&& (item.Value != TipoPessoaCadastro.Unidade || (!DadosSistema.IsSistemaZenriZoMEI))
						&& (item.Value != TipoPessoaCadastro.PostoCombustivel || DadosSistema.IsPostoCombustivel)
						&& (item.Value != TipoPessoaCadastro.Convenio || DadosSistema.IsFarmaciaOrPet)
				)) Tipos.Adicionar(item);
			}

			Tipos.Posicionar(x => (Int32)x.Value == (Int32)TipoPessoaCadastro.Nenhum);
		}

		public Lista<KeyValuePair<string, TipoPessoaCadastro>> Tipos { get; protected set; }

		public override string Descricao { get { return "inativos"; } }

		protected async override Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			PesquisaDto objetoPesquisa = new PesquisaDto();
			objetoPesquisa.Informacao = new PesquisaPessoaDto { TipoPessoaCadastro = Tipos.ItemSelecionado.Value, Informacao = Informacao };
			objetoPesquisa.Pagina = pagina;
			objetoPesquisa.Tamanho = RegistrosPorPagina;

			return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarInativosAsync(objetoPesquisa));
		}
	}
}
