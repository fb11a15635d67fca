/*
 * Builds a delivery control from movements the user selects in a list view, merging each
 * movement's items, client, observation and reference text into this control. A pick comes back
 * through CallbackSelecaoMovimentacaoCommandParameter, which rejects closed situations. It then
 * goes to SetarMovimentacao, which stores it and thereby enables AdicionarMovimentacaoCommand.
 * Running the command checks whether the movement is linked to another control, appends the
 * reference strings, and calls SetarCliente. SetarCliente may replace the client, builds the items
 * and clears the selection. ProjectedAsViewModel loads state from the DTO, AtualizarDto writes it
 * back, and Pendencies gathers messages from the control and every item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
	public class ControleEntregaViewModel : ViewModelDtoBase<ControleEntregaDto>, IViewModelPrincipal
	{
		#region Construtores

		public ControleEntregaViewModel()
		{
		}

		public ControleEntregaViewModel(ControleEntregaDto dto)
			: base(dto)
		{
			// The command is enabled only while Movimentacao holds a real movement, not null and
			// not the MovimentacaoDtoNull placeholder.
			AdicionarMovimentacaoCommand = new DelegateCommand(AdicionarMovimentacao, PodeAdicionarMovimentacao);
		}

		#endregion

		#region Commands

		public ICommand AdicionarMovimentacaoCommand { get; set; }

		public SelecaoCommandParameter<MovimentacaoDto> MovimentacaoCommandParameter
		{
			get
			{
				// A new parameter is built on every read, so each binding gets the same view name
				// and callback, with the checkbox-hiding flag added.
				var commandParameter = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", CallbackSelecaoMovimentacaoCommandParameter, true);
				commandParameter.AdicionarParametro("OcultarCheckbox", true);

				return commandParameter;
			}
		}

		#endregion

		#region Propriedades

		public string InfoMovimentacaoSelecionada
		{
			get
			{
				// Null and the MovimentacaoDtoNull placeholder both count as "nothing selected",
				// so the label becomes empty after a movement is added or cleared.
				if (HelperObject.IsNull(Movimentacao) || HelperObject.Is<MovimentacaoDtoNull>(Movimentacao)) return string.Empty;

				return $"{HelperEnum.RetornarDescricao(Movimentacao.Tipo)} número: {Movimentacao.Numero}";
			}
		}

		public MovimentacaoDto Movimentacao { get; set; }

		public int Numero { get; set; }

		[Valid]
		public Pessoa.PessoaDetalheViewModel PessoaDetalheViewModel
		{
			get => GetProperty(() => PessoaDetalheViewModel);
			set => SetProperty(() => PessoaDetalheViewModel, value);
		}

		[CustomValidation(typeof(ControleEntregaViewModel), nameof(ValidarItensControleEntrega), ErrorMessage = "Verifique a lista de itens.")]
		public Lista<ItemEntregaViewModel> ItensEntrega
		{
			get => GetProperty(() => ItensEntrega);
			set => SetProperty(() => ItensEntrega, value);
		}

		#endregion

		#region Validações

		public static ValidationResult ValidarItensControleEntrega(object value, ValidationContext context)
		{
			// Fails for a null or non-Lista value, for an empty list and for any item whose Valid
			// is false; only a non-empty list of all-valid items passes.
			if (value is Lista<ItemEntregaViewModel> lista &&
				lista.Itens.Any() &&
				lista.Itens.All(x => x.Valid))
			{
				return ValidationResult.Success;
			}

			return new ValidationResult(string.Empty);
		}

		#endregion

		#region Métodos

		#region Formulário

		public IFormulario CriarFormulario()
		{
			return new ControleEntregaFormulario(Dto);
		}

		public string ToTituloLista()
		{
			return "Controles de entrega";
		}

		public string ToTituloFicha()
		{
			return "Controle de entrega";
		}

		#endregion

		#region Movimentações

		private void CallbackSelecaoMovimentacaoCommandParameter(MovimentacaoDto movimentacao)
		{
			// Finalized, invoiced, delivered and cancelled movements are turned away with a
			// message and never become the current selection.
			if (movimentacao.Situacao.Codigo == (int)SituacaoMovimentacao.Finalizado ||
				movimentacao.Situacao.Codigo == (int)SituacaoMovimentacao.Faturado ||
				movimentacao.Situacao.Codigo == (int)SituacaoMovimentacao.Entregue ||
				movimentacao.Situacao.Codigo == (int)SituacaoMovimentacao.Cancelada)
			{
				DialogoFactory.MostrarDialogoConfirma("Esta movimentação não pode ser adicionada a um controle de entrega.", false, HorizontalAlignment.Center);
				return;
			}
			
			SetarMovimentacao(movimentacao);
		}

		/// <summary>
		/// Used both to select a movement and to clear the selection with a MovimentacaoDtoNull, so
		/// the label, Valid, Pendencies and focus update either way.
		/// </summary>
		public void SetarMovimentacao(MovimentacaoDto movimentacao)
		{
			Movimentacao = movimentacao;
			RaisePropertyChanged(() => InfoMovimentacaoSelecionada);

			UpdateView();

			DormirAsync(200, a =>
			{
				// Toggling instead of assigning true makes the value differ from the previous one
				// on every call, so a focus change is signalled even on repeated selections.
				FocoNoAdicionar = !FocoNoAdicionar;
			});
		}

		private bool PodeAdicionarMovimentacao()
		{
			return HelperObject.IsNotNull(Movimentacao) && !HelperObject.Is<MovimentacaoDtoNull>(Movimentacao);
		}

		private void AdicionarMovimentacao()
		{
			AdicionarMovimentacaoEMostrarFicha();
		}

		public void AdicionarMovimentacaoEMostrarFicha()
		{
			// Blocks on the service task and gets the number of another delivery control already
			// holding this movement; a null or empty string means no such link.
			var movimentacaoReferencia = DadosSistema.GetService().Canal<IControleEntregaModuleService, Task<string>>(service => service.VerificarMovimentacaoEmOutroControleDeEntrega(Movimentacao.Id)).Result;
			if (!string.IsNullOrEmpty(movimentacaoReferencia))
			{
				var confirma = DialogoFactory.MostrarDialogoSimNao($"Essa movimentação já está vinculada com o controle de entrega número {movimentacaoReferencia}. Continuar?", false, 0, HorizontalAlignment.Center);
				if (confirma != MessageBoxResult.Yes)
				{
					// On refusal the selection is cleared and focus goes back to the search, and
					// nothing from the movement is merged.
					SetarMovimentacao(new MovimentacaoDtoNull());

					FocoNaPesquisa = !FocoNaPesquisa;

					return;
				}
			}

			if (!Movimentacao.Observacao.IsNullOrEmpty())
			{
				var confirma = DialogoFactory.MostrarDialogoSimNao("Adicionar a observação da movimentação na observação do controle de entrega?", false, 0, HorizontalAlignment.Center);
				if (confirma == MessageBoxResult.Yes)
				{
					Observacao = string.IsNullOrEmpty(Dto.Observacao)
						? Movimentacao.Observacao
						: Environment.NewLine + Movimentacao.Observacao;
				}
			}

			// Each added movement appends one entry with a trailing separator, so after two
			// movements with ids A and B the reference text reads "A; B; ".
			MovimentacoesReferenciadas += $"{Movimentacao.ToTextCurta}; ";
			ReferenciaMovimentacoesReferenciadas += $"{Movimentacao.Id}; ";
			ResumoFinanceiroMovimentacoesReferenciadas += $"{Movimentacao.ResumoPagamentosRecebimentosToText}{Environment.NewLine}{Environment.NewLine}";

			SetarCliente();
			RaisePropertyChanged(() => MostrarFicha);

			DormirAsync(500, a =>
			{
				FocoNaPesquisa = !FocoNaPesquisa;
			});
		}

		public string MovimentacoesReferenciadas { get; set; }

		public string ReferenciaMovimentacoesReferenciadas { get; set; }

		public string ResumoFinanceiroMovimentacoesReferenciadas { get; set; }

		public string Observacao
		{
			get => GetProperty(() => Observacao);
			set => SetProperty(() => Observacao, value);
		}

		#endregion

		#region Cliente

		private void SetarCliente()
		{
			// Starts as Yes so that no question is asked when the control has no client yet
			// (PessoaDtoNull) or the client id matches the movement's.
			var confirma = MessageBoxResult.Yes;
			if (!HelperObject.Is<PessoaDtoNull>(PessoaDetalheViewModel.Pessoa) &&
				!Movimentacao.Pessoa.Id.Equals(PessoaDetalheViewModel.Pessoa.Id))
			{
				confirma = DialogoFactory.MostrarDialogoSimNao("O cliente da movimentação selecionada difere do cliente atual deste controle de entrega. Deseja continuar e substituir o cliente?", false, 0, HorizontalAlignment.Center);
			}

			// Declining leaves the client and items unchanged and also skips clearing the
			// selection, so the movement stays selected.
			if (confirma != MessageBoxResult.Yes) return;

			PessoaDetalheViewModel = new Pessoa.PessoaDetalheViewModel(Movimentacao.Pessoa);
			PessoaDetalheViewModel.ProjectedAsViewModel();

			CriarItensEntrega();

			// Clearing the selection here disables the add command until another movement is
			// picked.
			SetarMovimentacao(new MovimentacaoDtoNull());
		}

		#endregion

		#region Itens

		private void CriarItensEntrega()
		{
			// The warning is shown once if any item has a real service. The loop below then keeps
			// only product items, those whose Servico is the null object, that are not cancelled.
			if (Movimentacao.Itens.Any(x => !HelperObject.Is<ServicoDtoNull>(x.ProdutoServico.Servico)))
			{
				DialogoFactory.MostrarDialogoConfirma("Somente itens do tipo 'Produto' serão adicionados ao controle de entrega.", false, HorizontalAlignment.Center);
			}

			foreach(var item in Movimentacao.Itens.Where(x => HelperObject.Is<ServicoDtoNull>(x.ProdutoServico.Servico) && !x.Cancelado))
			{
				// The second argument is whether this control's DTO is already persisted, not
				// transient.
				var itemAdicionar = new ItemEntregaViewModel(CriarItemEntrega(item, Movimentacao.Id), !Dto.IsTransient());
				itemAdicionar.ProjectedAsViewModel();

				itemAdicionar.PropertyChanged += ItemControleEntregaOnPropertyChanged;

				// Items are merged by product reference: if product X is already listed with
				// quantity 2 and the movement brings 3, the existing item becomes 5 and no new row
				// is added.
				var itemJaExiste = ItensEntrega.Itens.FirstOrDefault(x => x.ProdutoEmpresaReferencia.Equals(itemAdicionar.ProdutoEmpresaReferencia));
				if (itemJaExiste != null)
				{
					itemJaExiste.Quantidade += itemAdicionar.Quantidade;
					continue;
				}

				ItensEntrega.Adicionar(itemAdicionar);
			}
		}

		private void ItemControleEntregaOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Any change on an item may alter its pendencies, so the control's aggregated
			// Pendencies are raised again.
			RaisePropertyChanged(() => Pendencies);
		}

		private ControleEntregaItemDto CriarItemEntrega(ItemDto itemMovimentacao, string movimentacaoReferencia)
		{
			// Quantity and pending quantity both start at the movement's quantity. A missing
			// product or brand yields an empty brand string rather than an exception.
			return new ControleEntregaItemDto
			{
				Quantidade = itemMovimentacao.Quantidade,
				QuantidadePendente = itemMovimentacao.Quantidade,
				MovimentacaoReferencia = movimentacaoReferencia,
				ProdutoEmpresaReferencia = itemMovimentacao.ProdutoServicoEmpresaReferencia,
				ProdutoDescricao = itemMovimentacao.ProdutoServico.Descricao,
				Marca = itemMovimentacao.ProdutoServico.Produto?.Marca?.Descricao.ToStringEmptyWhenNull(),
				CodigoInterno = itemMovimentacao.ProdutoServico.CodigoInterno,
				UnidadeMedida = itemMovimentacao.UnidadeMedida.Sigla,
				PrecoUnitario = itemMovimentacao.PrecoUnitario,
                Localizacao = itemMovimentacao.Localizacao.Descricao
            };
		}

		#endregion

		#region Métodos da classe base

		public override void ProjectedAsViewModel()
		{
			// The items list is recreated before anything else so Pendencies and MostrarFicha
			// never see a list from an earlier projection.
			ItensEntrega = new Lista<ItemEntregaViewModel>();

			PessoaDetalheViewModel = new Pessoa.PessoaDetalheViewModel(Dto.Cliente);
			PessoaDetalheViewModel?.ProjectedAsViewModel();

			Numero = Dto.Numero;
			MovimentacoesReferenciadas = Dto.MovimentacoesReferenciadas;
			ReferenciaMovimentacoesReferenciadas = Dto.ReferenciaMovimentacoesReferenciadas;
			ResumoFinanceiroMovimentacoesReferenciadas = Dto.ResumoFinanceiroMovimentacoesReferenciadas;

			foreach(var itemEntrega in Dto.Itens)
			{
				// Items loaded from the DTO are not subscribed to
				// ItemControleEntregaOnPropertyChanged; only items created from a movement are.
				var controleEntregaItem = new ItemEntregaViewModel(itemEntrega, !Dto.IsTransient());
				controleEntregaItem.ProjectedAsViewModel();

				ItensEntrega.Adicionar(controleEntregaItem);
			}

			UpdateView();
		}

		private void UpdateView()
		{
			RecuperarFoco();
			RaisePropertyChanged(() => Valid);
			RaisePropertyChanged(() => Pendencies);
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			var controleEntregaDto = dto as ControleEntregaDto;
			if (HelperObject.IsNull(controleEntregaDto)) return;

			// Each item view model writes its changes into its own DTO first, and the resulting
			// list replaces the control DTO's items.
			var itensEntrega = AtualizarDtoItensEntrega();

			controleEntregaDto.Cliente = PessoaDetalheViewModel.ObterDto();
			controleEntregaDto.Numero = Numero;
			controleEntregaDto.Itens = itensEntrega.Itens;
			controleEntregaDto.MovimentacoesReferenciadas = MovimentacoesReferenciadas;
			controleEntregaDto.ReferenciaMovimentacoesReferenciadas = ReferenciaMovimentacoesReferenciadas;
			controleEntregaDto.ResumoFinanceiroMovimentacoesReferenciadas = ResumoFinanceiroMovimentacoesReferenciadas;

			base.AtualizarDto(ref controleEntregaDto);
		}

		private Lista<ControleEntregaItemDto> AtualizarDtoItensEntrega()
		{
			var itensEntrega = new Lista<ControleEntregaItemDto>();
			foreach(var item in ItensEntrega.Itens)
			{
				var itemDto = item.Dto;
				item.AtualizarDto(ref itemDto);

				itensEntrega.Adicionar(itemDto);
			}

			return itensEntrega;
		}

		/// <summary>
		/// The form section is shown only once the items list exists and has a selected item.
		/// </summary>
		public Visibility MostrarFicha => HelperObject.IsNotNull(ItensEntrega) && ItensEntrega.PossuiItemSelecionado ? Visibility.Visible : Visibility.Collapsed;

		public bool FocoNaPesquisa
		{
			get => GetProperty(() => FocoNaPesquisa);
			set => SetProperty(() => FocoNaPesquisa, value);
		}

		public bool FocoNoAdicionar
		{
			get => GetProperty(() => FocoNoAdicionar);
			set => SetProperty(() => FocoNoAdicionar, value);
		}

		public override string[] Pendencies
		{
			get
			{
				var pendencias = new List<string>();
				pendencias.AddRange(base.Pendencies);

				// Before ProjectedAsViewModel creates the list, only the base pendencies are
				// returned.
				if (HelperObject.IsNull(ItensEntrega))
				{
					return pendencias.ToArray();
				}

				foreach(var item in ItensEntrega.Itens)
				{
					pendencias.AddRange(item.Pendencies);
				}

				return pendencias.ToArray();
			}
		}

		public override void Dispose()
		{
			// Removing a handler that was never attached is a no-op in C#, so this loop covers
			// loaded items as well as ones added from movements.
			foreach(var item in ItensEntrega.Itens)
			{
				item.PropertyChanged -= ItemControleEntregaOnPropertyChanged;
			}

			ItensEntrega.Dispose();
			base.Dispose();
		}

		#endregion

		#endregion

	}
}
