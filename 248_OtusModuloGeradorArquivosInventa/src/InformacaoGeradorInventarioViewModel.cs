/*
 * Bridges a GeradorArquivoInventarioDto and the screen for generating an inventory file, so the
 * user can edit its options as bindable properties. ProjectedAsViewModel fills the three enum
 * option lists and selects in each the entry matching the DTO. It sets the inventory date from the
 * clock and copies the plain DTO fields. AtualizarDto later writes everything back, reading each
 * list's selected item. The lists must therefore be built first, so projection has to run before
 * the DTO is updated.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
	public class InformacaoGeradorInventarioViewModel : ViewModelDtoBase<GeradorArquivoInventarioDto>, IViewModelPrincipal
	{
		#region FIELDS

			public Lista<KeyValuePair<string, Modelo>> Modelos
			{
				get { return GetProperty(() => Modelos); }
				set { SetProperty(() => Modelos, value); }
			}
			/// <summary>
			/// This is a plain auto-property, unlike its neighbours, so assigning it does not pass
			/// through SetProperty.
			/// </summary>
			public Lista<KeyValuePair<string, TiposTributacaoInventario>> TiposTributacao { get; set; }

			public DateTime Data
			{
				get { return GetProperty(() => Data); }
				set { SetProperty(() => Data, value); }
			}

			public Lista<KeyValuePair<string, ValorEscriturarInventario>> ValoresEscriturarInventario
			{
				get { return GetProperty(() => ValoresEscriturarInventario); }
				set { SetProperty(() => ValoresEscriturarInventario, value); }
			}

			public int CodigoEmpresaSistemaContabilidade
			{
				get { return GetProperty(() => CodigoEmpresaSistemaContabilidade); }
				set { SetProperty(() => CodigoEmpresaSistemaContabilidade, value); }
			}

			public bool GerarEstoqueZeradoOuNegativo
			{
				get { return GetProperty(() => GerarEstoqueZeradoOuNegativo); }
				set { SetProperty(() => GerarEstoqueZeradoOuNegativo, value); }
			}
			public int NumeroLivro
			{
				get { return GetProperty(() => NumeroLivro); }
				set { SetProperty(() => NumeroLivro, value); }
			}
			public int NumeroFolha
			{
				get { return GetProperty(() => NumeroFolha); }
				set { SetProperty(() => NumeroFolha, value); }
			}
			public bool MostrarSomenteProdutosAtivos
			{
				get { return GetProperty(() => MostrarSomenteProdutosAtivos); }
				set { SetProperty(() => MostrarSomenteProdutosAtivos, value); }
			}
			public bool ImprimirTipoItem
			{
				get { return GetProperty(() => ImprimirTipoItem); }
				set { SetProperty(() => ImprimirTipoItem, value); }
			}

			#endregion



		#region CONSTRUTOR

			public InformacaoGeradorInventarioViewModel() : base() { }

			public InformacaoGeradorInventarioViewModel(GeradorArquivoInventarioDto dto) : base(dto) { }

			#endregion

		#region METODOS

			public override void ProjectedAsViewModel()
			{
				// Each enum becomes a list of value/label pairs, and Posicionar moves the
				// selection to the pair whose Value equals the DTO's current field; the two blocks
				// below follow the same pattern.
				TiposTributacao = HelperEnum.ObterParDeValores<TiposTributacaoInventario>().AdicionarComoPilha();
				TiposTributacao.Posicionar(x => x.Value.Equals(Dto.TiposTributacao));

				Modelos = HelperEnum.ObterParDeValores<Modelo>().AdicionarComoPilha();
				Modelos.Posicionar(a => a.Value.Equals(Dto.Modelo));

				ValoresEscriturarInventario = HelperEnum.ObterParDeValores<ValorEscriturarInventario>().AdicionarComoPilha();
				ValoresEscriturarInventario.Posicionar(a => a.Value.Equals(Dto.ValorEscriturar));

				// Data is always the last day of the previous month at midnight, whatever the DTO
				// holds; for example, on 31 March AddMonths(-1) clamps to the end of February, and
				// DaysInMonth then yields 28, or 29 in a leap year.
				var data = DateTime.Now.AddMonths(-1);
				var mes = data.Month;
				var ano = data.Year;
				Data = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));

				// Dto.Data is not copied here, since Data was already set from the clock above.
				MostrarSomenteProdutosAtivos = Dto.MostrarSomenteProdutosAtivos;
				GerarEstoqueZeradoOuNegativo = Dto.GerarEstoqueZeradoOuNegativo;
				CodigoEmpresaSistemaContabilidade = Dto.CodigoEmpresaSistemaContabilidade;
				NumeroLivro = Dto.NumeroLivro;
				NumeroFolha = Dto.NumeroFolha;
				ImprimirTipoItem = Dto.ImprimirTipoItem;
			}

			public override void AtualizarDto<T>(ref T dto)
			{
				// If the given DTO is not a GeradorArquivoInventarioDto, the method returns
				// without touching it and without calling the base.
				var informacaoGeradorInventar = dto as GeradorArquivoInventarioDto;
				if (HelperObject.IsNull(informacaoGeradorInventar)) { return; }

				informacaoGeradorInventar.Data = Data;
				informacaoGeradorInventar.GerarEstoqueZeradoOuNegativo = GerarEstoqueZeradoOuNegativo;
				// The three enum fields come from each list's selected pair, so
				// ProjectedAsViewModel must have built the lists first.
				informacaoGeradorInventar.TiposTributacao = TiposTributacao.ItemSelecionado.Value;
				informacaoGeradorInventar.ValorEscriturar = ValoresEscriturarInventario.ItemSelecionado.Value;
                informacaoGeradorInventar.MostrarSomenteProdutosAtivos = MostrarSomenteProdutosAtivos;
				informacaoGeradorInventar.Modelo = Modelos.ItemSelecionado.Value;
				informacaoGeradorInventar.CodigoEmpresaSistemaContabilidade = CodigoEmpresaSistemaContabilidade;
				informacaoGeradorInventar.NumeroLivro = NumeroLivro;
				informacaoGeradorInventar.NumeroFolha = NumeroFolha;
				informacaoGeradorInventar.ImprimirTipoItem = ImprimirTipoItem;

				// The base is called last, with the typed local, after every field above has been
				// written.
				base.AtualizarDto(ref informacaoGeradorInventar);
			}

			#endregion

		public string ToTituloLista()
		{
			// This view model supplies no list title.
			return string.Empty;
		}

		public IFormulario CriarFormulario()
		{
			// The form is built from the current Dto, so edits made on the view model reach it
			// only after AtualizarDto.
			return new GeradorArquivoInventarioFormulario(Dto);
		}

		public string ToTituloFicha()
		{
			return "Geração de arquivo Inventário";
		}
	}
}
