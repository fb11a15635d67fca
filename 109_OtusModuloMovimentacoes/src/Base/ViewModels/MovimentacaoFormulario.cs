/*
 * Base form for editing a movement document held in the base class's Dto. The constructor builds
 * three child view models: a principal one (party and price table), an items one and a
 * totalization one. It wires their events so that a change of party, price table or item list
 * leads to repricing, recalculation or retotalling. Calculation runs locally through the movement
 * and item projections. Costs, party lookups, item creation and DAV saves are remote calls made
 * through `_service.Canal` to module services. Dispose removes the handlers before calling the
 * base dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Validation.ManyRules;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracao;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Documentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using NClone;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;


namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
	/// <summary>
	/// The type arguments choose the service contract used to create items and the concrete
	/// principal, items and totalization view models. The principal and totalization view models
	/// are created by reflection, so each needs a public constructor that matches the arguments
	/// passed in the constructor below.
	/// </summary>
	public abstract class MovimentacaoFormulario<TService, TPrincipalViewModel, TItensViewModel, TTotalizacaoViewModel> : FormularioEntity<MovimentacaoDto>
		where TService : IMovimentacaoService<MovimentacaoBaseDto>
		where TPrincipalViewModel : MovimentacaoViewModel
		where TItensViewModel : IItensViewModel
		where TTotalizacaoViewModel : DocumentoAuxiliarTotalizacaoViewModel
	{
		protected readonly Action<string, Action<ProdutoServicoEmpresaDto>> PesquisarProdutoServico;
		protected readonly Action<ISelecaoCommandParameter, Action> NavegarEstoque;
		protected readonly NavigationBase NavegarView;
		private readonly IWService _service;

		protected readonly IAutenticacaoService AutenticacaoService;
		protected readonly TPrincipalViewModel PrincipalViewModel;
		protected readonly TItensViewModel ItensViewModel;
		protected readonly TTotalizacaoViewModel TotalizacaoViewModel;

		/// <summary>
		/// This is called from this base constructor, so a derived override runs before the derived
		/// constructor body and cannot rely on fields that body sets.
		/// </summary>
		protected abstract TItensViewModel CriarItensViewModel();

		protected MovimentacaoFormulario(
			MovimentacaoDto dto,
			IWService service,
			IAutenticacaoService autenticacaoService,
			Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
			Action<ISelecaoCommandParameter, Action> navegarEstoque,
			NavigationBase navegarView)
			: base(dto)
		{
			_service = service;
			AutenticacaoService = autenticacaoService;
			PesquisarProdutoServico = pesquisarProdutoServico;
			NavegarEstoque = navegarEstoque;
			NavegarView = navegarView;
			// Activator needs a public constructor of TPrincipalViewModel that accepts the
			// MovimentacaoDto. Otherwise it throws and the form is never built.
			PrincipalViewModel = Activator.CreateInstance(typeof(TPrincipalViewModel), Dto) as TPrincipalViewModel;
			PrincipalViewModel.AlterouPessoaEvent += PrincipalViewModelOnAlterouPessoaEvent;
			PrincipalViewModel.AlterouTabelaPrecoCalcularItensEvent += PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;
			// Gives the principal view model a way to load a party by id through the remote person
			// service.
			PrincipalViewModel.SetarObterPessoaPorId(ObterPessoaPorId);

			ItensViewModel = CriarItensViewModel();
			ItensViewModel.ListaAlteradaEvent += ItensViewModelOnListaAlteradaEvent;
			ItensViewModel.CancelouItemDavEvent += ItensViewModelOnCancelouItemDavEvent;

			// The totalization view model gets three callbacks: full recalculation, costs of the
			// current items and the permission check for discounts above the limit.
			TotalizacaoViewModel = Activator.CreateInstance(typeof(TTotalizacaoViewModel), Dto, new Action(ObterMovimentacaoCalculada), new Func<CustosDto>(ObterCustos), new Func<AutorizacaoDto>(PermitirVenderAcimaDoLimiteDeDesconto)) as TTotalizacaoViewModel;
			// Field changes on the principal view model are forwarded so the totals follow header
			// edits.
			PrincipalViewModel.PropertyChanged += TotalizacaoViewModel.MovimentacaoViewModelOnPropertyChanged;
		}

		protected AutorizacaoDto PermitirVenderAcimaDoLimiteDeDesconto()
		{
			return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAcimaDoLimiteDeDesconto>();
		}

		protected AutorizacaoDto PermitirUsarValeTrocaAcimaCreditoCliente()
		{
			return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUsarValeTrocaAcimaValorCreditoCliente>();
		}

		/// <summary>
		/// Reprices every item for the newly chosen table, then recalculates. With the null-object
		/// table the product's current sale price is used; otherwise the price comes from the
		/// product's entry for that table. A price below cost asks for permission. The local flag
		/// is shared by every callback of this run, so once permission is granted, later below-cost
		/// items are accepted without asking again. If permission is refused, that item keeps its
		/// previous price and commission.
		/// </summary>
		private void PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent(object sender, TabelaPrecoDto tabelaPrecoDto)
		{
			var autorizouVenderAbaixoPrecoCusto = false;

			foreach (var itemDto in Dto.Itens)
			{
				itemDto.TabelaPreco = tabelaPrecoDto;

				// Set before the lookup, so an item is flagged as system-calculated even when its
				// price is then refused.
				itemDto.CalculadoPeloSistema = true;

				PesquisarProdutoServico(itemDto.ProdutoServico.Id, produtoServicoEmpresa =>
				{
					decimal preco;

					if (tabelaPrecoDto.Is<TabelaPrecoDtoNull>())
						preco = produtoServicoEmpresa.Preco.PrecoVendaVigente;
					else
						preco = produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco;

					var precoFinal = preco;

					if (precoFinal < produtoServicoEmpresa.Preco.Custo.Valor)
					{
						if (autorizouVenderAbaixoPrecoCusto)
						{
							// The commission is chosen while PrecoUnitarioInformado still holds
							// the previous price, and that price is what
							// AlterarPercentualComissaoTabelaPreco compares against.
							AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);

							itemDto.PrecoUnitarioInformado = precoFinal;
						}
						else if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAbaixoPrecoCusto>() != null)
						{
							AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);

							itemDto.PrecoUnitarioInformado = precoFinal;

							autorizouVenderAbaixoPrecoCusto = true;
						}
					}
					else
					{
						AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);

						itemDto.PrecoUnitarioInformado = precoFinal;
					}
				});
			}

			ObterMovimentacaoCalculada();
		}

		/// <summary>
		/// Commission precedence: the product's own table entry wins if its commission is above
		/// zero. Next comes the table-wide commission for any table other than the null-object one.
		/// For tables whose items are defined per product, that table commission applies only when
		/// the item's price differs from the entry price. Example: entry commission 0, table
		/// commission 5, entry price 20, item price 18 gives 5; an item price of 20 leaves the
		/// commission unchanged.
		/// </summary>
		private static void AlterarPercentualComissaoTabelaPreco(TabelaPrecoDto tabelaPrecoDto, ItemDto itemDto, ProdutoServicoEmpresaDto produtoServicoEmpresa)
		{
			var itemTabelaPrecoProdutoServicoDto = produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(tabelaPrecoDto.Id));

			if (itemTabelaPrecoProdutoServicoDto.IsNotNull() && itemTabelaPrecoProdutoServicoDto.PercentualComissao > 0)
			{
				itemDto.PercentualComissao = itemTabelaPrecoProdutoServicoDto.PercentualComissao;
			}
			else if (tabelaPrecoDto.IsNot<TabelaPrecoDtoNull>() && tabelaPrecoDto.PercentualComissao > 0)
			{
				if (tabelaPrecoDto.TipoItensTabelaPreco == TipoItensTabelaPreco.DefinidoProdutosServicos)
				{
					var preco = produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco;

					if (itemDto.PrecoUnitarioInformado != preco)
						itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
				}
				else
				{
					itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
				}
			}
		}

		/// <summary>
		/// Auxiliary tabs are switched off when the party is cleared to the null object. Otherwise
		/// each tab is switched on and the totals are recomputed once per tab.
		/// </summary>
		public virtual void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
		{
			foreach (var aba in Abas.OfType<IAbaAuxiliarViewModelBase>())
			{
				if (pessoaDto.Is<PessoaDtoNull>())
				{
					aba.Desativar();
				}
				else
				{
					aba.Ativar();

					TotalizacaoViewModel.Totalizar();
				}
			}
		}

		/// <summary>
		/// Totals come first. Then each referenced-movements tab drops keys that are already
		/// covered by an item's referenced document and revalidates what remains.
		/// </summary>
		protected virtual void ItensViewModelOnListaAlteradaEvent(object sender, EventArgs e)
		{
			TotalizacaoViewModel.Totalizar();

			var abasMovimentacoesReferencias = Abas.Where(a => a.ViewModel.Is<MovimentacoesReferenciadaViewModel>());

			foreach (var abaAuxiliarViewModelBase in abasMovimentacoesReferencias)
			{
				var movimentacoesReferenciadaViewModel = abaAuxiliarViewModelBase.ViewModel.To<MovimentacoesReferenciadaViewModel>();

				movimentacoesReferenciadaViewModel.RemoverChavesReferenciadasQuandoHouverItemComDfeReferenciado();

				movimentacoesReferenciadaViewModel.RevalidarMovimentacoesReferenciadas();
			}
		}

		/// <summary>
		/// Projects the whole movement with the current user name and the logged company's
		/// configuration. Only the items, calculation note and the two totals are copied back into
		/// Dto. On any error the totalization view model leaves its calculating state and the
		/// exception is shown, and Dto is not updated.
		/// </summary>
		public virtual void ObterMovimentacaoCalculada()
		{
			try
			{
				var morph = MovimentacaoProjection.Morfar(Dto, DadosSistema.NomeUsuario, ConfiguracaoProjection.Morfar(DadosSistema.ConfiguracaoDto, DadosSistema.EmpresaLogada.Id));

				var projected = morph.ProjectedAsDto();

				Dto.Itens = projected.Itens;

				Dto.ObservacaoCalculo = projected.ObservacaoCalculo;

				Dto.Total = projected.Total;

				Dto.TotalFinanceiro = projected.TotalFinanceiro;

				OnObterMovimentacaoCalculada();
			}
			catch (Exception e)
			{
				TotalizacaoViewModel.CancelarCalculando();
				e.ShowLastException();
			}
		}

		protected CustosDto ObterCustos()
		{
			// Cancelled items are excluded. With no remaining items the null-object result is
			// returned without calling the server.
			var itens = Dto.Itens.Where(x => !x.Cancelado).Select(itemDto => new KeyValuePair<string, decimal>(itemDto.ProdutoServicoEmpresaReferencia, itemDto.QuantidadeInformada)).ToList();

			if (itens.Any())
			{
				var custosDto = _service.Canal<IOrcamentoModuleService, CustosDto>(service => service.ObterCustos(itens));

				return custosDto;
			}

			return new CustosDtoNull();
		}

		/// <summary>
		/// Same cost request as ObterCustos, but for one item with its product reference and
		/// informed quantity.
		/// </summary>
		protected CustosDto ObterCustosItem(ItemDto itemDto)
		{
			var item = new KeyValuePair<string, decimal>(itemDto.ProdutoServicoEmpresaReferencia, itemDto.QuantidadeInformada);

			if (!item.IsNull())
			{
				var custosDto = _service.Canal<IOrcamentoModuleService, CustosDto>(service => service.ObterCustos(new[] { item }));

				return custosDto;
			}

			return new CustosDtoNull();
		}

		/// <summary>
		/// Overridable step that runs after a successful recalculation. Item totals are refreshed
		/// before the document totals.
		/// </summary>
		public virtual void OnObterMovimentacaoCalculada()
		{
			ItensViewModel.Totalizar();

			TotalizacaoViewModel.Totalizar();
		}

		/// <summary>
		/// Lets the server build the item, then overrides its taxation with each argument that is
		/// not null and hands the result to the callback. A clone is made only when a state
		/// taxation is given. Otherwise the federal and IBS/CBS overrides are written onto the
		/// returned instance itself.
		/// </summary>
		protected async void CriarItem(ItemDto itemDto, Action<ItemDto> callBack, TributacaoEstadualDto tributacaoEstadual, TributacaoFederalDto tributacaoFederal, TributacaoIbsCbsDto tributacaoIbsCbs)
		{
			var itemDtoPostFactory = await _service.Canal<TService, Task<ItemDto>>(service => service.CriarItemMovimentacao(itemDto));

			if (tributacaoEstadual != null)
				itemDtoPostFactory = itemDtoPostFactory.Clone();

			if (tributacaoEstadual != null)
				itemDtoPostFactory.TributacaoEstadual = tributacaoEstadual;

			if (tributacaoFederal != null)
				itemDtoPostFactory.TributacaoFederal = tributacaoFederal;

			if (tributacaoIbsCbs != null)
				itemDtoPostFactory.TributacaoIbsCbs = tributacaoIbsCbs;

			callBack(itemDtoPostFactory);
		}

		/// <summary>
		/// Does nothing unless the document is a DAV. A DAV that already has a number sends only
		/// the given items with its identity and price table; an unnumbered one sends the whole
		/// Dto. Example: the first save sends everything and the server returns number 15. From
		/// then on, cancelling an item sends only that item.
		/// </summary>
		protected async void SalvarDav(params ItemDto[] itensDto)
		{
			if (!Dto.Dav)
				return;

			var movimentacaoDto = Dto.Numero != 0
									? new MovimentacaoDto
									  {
										  Numero = Dto.Numero,
										  Versao = Dto.Versao,
										  Id = Dto.Id,
										  Itens = itensDto,
										  TabelaPreco = Dto.TabelaPreco
									  }
									: Dto;

			await _service.Canal<IMovimentacaoSaidaModuleService, Task<InformacaoMovimentacaoDto>>(service => service.SalvarDav(movimentacaoDto))
				.ContinueWith(task =>
				{
					// A failed save is reported on the main thread and leaves the number, version
					// and id unchanged.
					if (task.IsFaulted)
					{
						ThreadPrincipal.Executar(() => task.Exception.ShowLastException());

						return;
					}

					var resultado = task.Result;

					// Storing the server's identity is what routes later saves to the partial path
					// above.
					Dto.Numero = resultado.Numero;
					Dto.Versao = resultado.Versao;
					Dto.Id = resultado.Id;
				});
		}

		private void ItensViewModelOnCancelouItemDavEvent(object sender, ItemDto itemCancelado)
		{
			// A cancelled DAV item is saved on its own right away.
			SalvarDav(new[] { itemCancelado });
		}

		/// <summary>
		/// Calculates one item locally. The callback runs only on success; on error the exception
		/// is shown and the callback is skipped.
		/// </summary>
		protected void ObterItemCalculado(ItemDto itemDto, Action<ItemDto> callBack)
		{
			try
			{
				var morph = ItemProjection.Morfar(itemDto);

				var itemDtoCalculado = morph.ProjectedAsDto();

				callBack(itemDtoCalculado);
			}
			catch (Exception e)
			{
				e.ShowLastException();
			}
		}

		/// <summary>
		/// Tabs are added first, then numbered from 1 in the order passed, and each tab's view
		/// model is projected. A null array yields an empty list, so the loop does not run.
		/// </summary>
		public override void AdicionarProjetarAbas(params IAbaViewModelBase[] abas)
		{
			AdicionarAbas(abas);

			for (short i = 0; ((IEnumerable<IAbaViewModelBase>) abas).ToListEmptyWhenNull().Count > i; i++)
			{
				var numeroAba = i + 1;

				abas[i].SetarNumero((short) numeroAba);

				abas[i].ViewModel.ProjectedAsViewModel();
			}
		}

		/// <summary>
		/// A blocking remote lookup; the callback may be null, in which case the result is
		/// discarded.
		/// </summary>
		protected void ObterPessoaPorId(string pessoaReferencia, Action<PessoaDto> callback)
		{
			var pessoaDto = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaReferencia));

			callback?.Invoke(pessoaDto);
		}

		/// <summary>
		/// Handlers are removed from the child view models so they no longer call into this form
		/// once it is disposed.
		/// </summary>
		public override void Dispose()
		{
			PrincipalViewModel.AlterouPessoaEvent -= PrincipalViewModelOnAlterouPessoaEvent;

			PrincipalViewModel.AlterouTabelaPrecoCalcularItensEvent -= PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;

			ItensViewModel.ListaAlteradaEvent -= ItensViewModelOnListaAlteradaEvent;

			PrincipalViewModel.PropertyChanged -= TotalizacaoViewModel.MovimentacaoViewModelOnPropertyChanged;

			base.Dispose();
		}
	}
}
