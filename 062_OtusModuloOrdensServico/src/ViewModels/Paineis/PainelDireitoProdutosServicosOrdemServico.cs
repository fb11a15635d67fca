/*
 * Runs the right-hand panel where products and services are added to and removed from a service
 * order held in Movimentacao. Preencher must run first: it sets the order, loads the objects, and
 * blocks while it loads the technician and salesperson lists that later code reads. A search
 * either resolves one product through the product service or opens the product list view.
 * CriarItem then sets price, stock selection, the responsible-person list and a starting quantity
 * of 1, and every quantity change is checked against stock. AdicionarItem builds the item through
 * the outgoing-movement service, appends it, rebuilds the receivable and saves DAV orders in the
 * background; Gravar hands the order to the left panel and goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
	/// <summary>
	/// Panel view model; the IPainel members let the right-hand selector close and unload it.
	/// </summary>
	public class PainelDireitoProdutosServicosOrdemServico : UpdateViewBindableBase, IPainel
	{
		/// <summary>
		/// Selector for the right-hand panels; used to go back and to reach the main order panel in
		/// Gravar.
		/// </summary>
		private readonly Seletor<IPainel> _seletorDireito;
		private readonly Action<object> _navegar;
		/// <summary>
		/// Opens the stock selection screen (grade, lot, serial) and takes the callback that copies
		/// the chosen quantity back.
		/// </summary>
		private readonly Action<ISelecaoCommandParameter, Action> _navegarEstoque;
		private readonly IWService _service;
		private readonly IAutenticacaoService _autenticacaoService;
		private readonly Seletor<IPainel> _seletorEsquerdo;

		/// <summary>
		/// Backing value that the QuantidadeEmHora getter rebuilds from Quantidade on every read.
		/// </summary>
		private DateTime _quantidadeEmHora;
		/// <summary>
		/// Stock balance minus the quantity of the same product already on the order; set in
		/// CriarItem and read by ValidarQuantidade as the first limit.
		/// </summary>
		private decimal _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual;
		/// <summary>
		/// Physical stock minus the same on-order quantity; the second, looser limit that can be
		/// passed only with an authorization.
		/// </summary>
		private decimal _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual;
		/// <summary>
		/// Filled by Preencher from the first page of up to 100 active people; CriarItem reads them
		/// through PreencherListaTecnicosVendedores.
		/// </summary>
		private IEnumerable<PessoaDto> _tecnicos;
		private IEnumerable<PessoaDto> _vendedores;
		/// <summary>
		/// Fallbacks for the receivable built in ObterDtoCriarRecebimento when the client or order
		/// has no default; the first entry of each list is used.
		/// </summary>
		private readonly IEnumerable<ContaDto> _contas;
		private readonly IEnumerable<CentroCustoDto> _centroCustos;
		private readonly IEnumerable<PlanoContaDto> _planoContas;
		private readonly EspeciePagamentoDto _especiePagamento;

		public Lista<MovimentacaoObjetoDto> Objetos { get; set; } = new Lista<MovimentacaoObjetoDto>();
		public Lista<PessoaDto> TecnicosVendedores { get; set; } = new Lista<PessoaDto>();

		public PainelDireitoProdutosServicosOrdemServico(
			Seletor<IPainel> seletorDireito, Action<object> navegar, Action<ISelecaoCommandParameter, Action> navegarEstoque,
			IWService service, IAutenticacaoService autenticacaoService, Seletor<IPainel> seletorEsquerdo,
			IEnumerable<ContaDto> contas, IEnumerable<CentroCustoDto> centroCustos,
			IEnumerable<PlanoContaDto> planoContas, EspeciePagamentoDto especie)
		{
			_seletorDireito = seletorDireito;
			_navegar = navegar;
			_navegarEstoque = navegarEstoque;
			_service = service;
			_autenticacaoService = autenticacaoService;
			_seletorEsquerdo = seletorEsquerdo;
			_contas = contas;
			_centroCustos = centroCustos;
			_planoContas = planoContas;
			_especiePagamento = especie;

			// RemoverProdutoServicoCommand only clears the form and removes nothing from the
			// order; F7 saves through Gravar.
			PesquisarProdutoServicoCommand = new DelegateCommand(Pesquisar, () => true);
			RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
			AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
			RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
			MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
			F7Command = new DelegateCommand(Gravar, () => true);
		}

		private void Pesquisar()
		{
			try
			{
				// Looks up a single product or service whose identifier matches the typed text.
				var produtoServicoEmpresaSelecionado = _service
					.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service
						.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));

				// The null-object result means there is no direct match, so the list view opens
				// and the user's choice comes back through CriarItem.
				if (!produtoServicoEmpresaSelecionado.IsNot<ProdutoServicoEmpresaDtoNull>())
				{
					NavegarProdutoServicoListaView();
					return;
				}

				// A direct match must pass the same validation that the list view applies before
				// the item form is loaded.
				if (ValidarProdutoServicoSelecionado(InformacaoPesquisa).Execute(produtoServicoEmpresaSelecionado))
					CriarItem(produtoServicoEmpresaSelecionado);
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		private void InicializarPropriedades()
		{
			// Clears the form after an item is added, rejected or dropped; also disposes any stock
			// selection view model and puts the "Nenhum" entry back in the people list.
			InformacaoPesquisa = string.Empty;
			ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
			Quantidade = 0;
			PodeFocoQuantidade = false;
			EstoqueNegativo = false;
			TipoEstoque?.Dispose();
			TipoEstoque = null;
			MostrarQuantidadeEmHora = false;
			IniciarListaTecnicosVendedores();
			TecnicoVendedor = "Técnico";
			Observacao = string.Empty;
			Preco = 0;
			// PodeAlterarPreco is computed, so the view is told to re-read it after the product
			// changes.
			RaisePropertyChanged(() => PodeAlterarPreco);
		}

		private bool PodeAdicionarItem()
		{
			// Adding needs a real product (not the null object) and a positive quantity;
			// ValidarQuantidade sets the quantity to 0 when stock is refused, which disables this
			// command.
			return ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() && Quantidade > 0;
		}

		private void AdicionarItem()
		{
			try
			{
				var itemDto = CriarItemDto();

				// When the duplicate alert is on and the product is already on the order, the user
				// confirms; any answer other than Yes drops the entry and clears the form.
				if (DadosSistema.ConfiguracaoDto.Saida.AlertarItemDuplicado.Valor && Movimentacao.Itens.Any(x =>
						x.ProdutoServicoEmpresaReferencia == itemDto.ProdutoServicoEmpresaReferencia)
				    && DialogoFactory.MostrarDialogoSimNao("Este item já foi lançado. Deseja adicioná-lo novamente à lista?") != MessageBoxResult.Yes)
				{
					InicializarPropriedades();
					return;
				}

				// The service computes the full item (taxes, totals) from the entered data; the
				// call blocks on the task result.
				var itemDtoSaida = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(x =>
					x.CriarItemMovimentacao(itemDto)).Result;

				// Numbers follow the current count: with 3 items the new one gets 4.
				itemDtoSaida.Numero = Movimentacao.Itens.Count() + 1;

				// A new sequence replaces the old one so the Movimentacao change notification
				// below makes the view rebind.
				Movimentacao.Itens = new List<ItemDto>(Movimentacao.Itens) { itemDtoSaida }.OrderBy(a => a.Numero);

				// Any earlier receivables are replaced by one that covers the new total.
				Movimentacao.PagamentosRecebimentos = new List<PagamentoRecebimentoDto> { ObterDtoCriarRecebimento() };

				// Runs without being awaited; it does nothing unless the order is a DAV.
				SalvarDav(itemDtoSaida);

				RaisePropertyChanged(() => Movimentacao);

				InicializarPropriedades();
				// Focus moves back to the search field because InicializarPropriedades left
				// PodeFocoQuantidade false.
				MudarFoco();
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		/// <summary>
		/// Builds a single receivable due now for the total net value of the items not cancelled.
		/// Account and payment kind come from the client's defaults, cost centre and chart of
		/// accounts from the order's defaults, and the panel's lists or species fill any gap.
		/// </summary>
		private RecebimentoDto ObterDtoCriarRecebimento()
		{
			var novoRecebimento = new RecebimentoDto
			{
				Conta = ObterContaPadraoCliente() ?? _contas.FirstOrDefault(),
				EspeciePagamento = ObterEspeciePagamentoPadraoCliente() ?? _especiePagamento,
				CentroCusto = Movimentacao.CentroCustoPadrao ?? _centroCustos.FirstOrDefault(),
				PlanoConta = Movimentacao.PlanoContaPadrao ?? _planoContas.FirstOrDefault(),
				Valor = Movimentacao.Itens.Where(x => !x.Cancelado).Sum(x => x.TotalLiquido),
				DataVencimento = DateTime.Now,
				Ordem = 1,
				Pessoa = Movimentacao.Pessoa,
				Empresa = Movimentacao.Empresa,
				Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor,
				Multa = DadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor
			};

			return novoRecebimento;
		}

		private ContaDto ObterContaPadraoCliente()
		{
			// An empty reference yields null, so the caller falls back; a reference that matches
			// no account also gives null.
			var contaReferencia = Movimentacao.Pessoa.Cliente.ContaReferencia;
			return string.IsNullOrEmpty(contaReferencia) ? null
				: _contas.FirstOrDefault(x => x.Id.Equals(contaReferencia));
		}

		private EspeciePagamentoDto ObterEspeciePagamentoPadraoCliente()
		{
			var codigo = Movimentacao.Pessoa.Cliente.CodigoEspeciePagamento;
			// A code of zero or less means the client has no default payment kind.
			if (codigo <= 0) return null;

			// Finds the payment kind by code and copies it, with its receipt kind, into a DTO; if
			// no code matches, null is returned and the panel's default is used.
			var especie = ValueObjectService<EspeciePagamento,
				EspeciePagamentoValueObjectRepository>.ObterTodos().FirstOrDefault(x => x.Codigo == codigo);

			return !especie.IsNull()
				? new EspeciePagamentoDto
				{
					Codigo = especie.Codigo,
					Descricao = especie.Descricao,
					EspecieRecebimento = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspecieRecebimentoDto
					{
						Codigo = especie.EspecieRecebimento.Codigo,
						Descricao = especie.EspecieRecebimento.Descricao
					}
				}
				: null;
		}

		/// <summary>
		/// Turns the form into an ItemDto request. Any authorization granted for negative stock
		/// goes with it, and the order's context (price table, person, company, operation, type) is
		/// copied so the service can price the item.
		/// </summary>
		private ItemDto CriarItemDto()
		{
			var autorizacoes = new List<AutorizacaoDto>();

			if (Autorizacao.IsNotNull())
				autorizacoes.Add(Autorizacao);

			var itemDto = new ItemDto
			{
				ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
				PrecoUnitarioInformado = Preco,
				QuantidadeInformada = Quantidade,
				Estoque = !TipoEstoque.IsNotNull()
					? new EstoqueDto
					{
						Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id,
						Quantidade = Quantidade
					}
					: TipoEstoque.Dto,
				VendedorResponsavel = ObterTecnicoVendedor(),
				TecnicoResponsavel = ObterTecnicoVendedor(),
				MovimentacaoObjeto = Objetos.ItemSelecionado ?? new MovimentacaoObjetoDtoNull(),
				Autorizacoes = autorizacoes,
				ObservacaoDigitada = Observacao,
				CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial,
				LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto,
				CalculadoPeloSistema = true,

				TabelaPreco = Movimentacao.TabelaPreco,
				PessoaMovimentacao = Movimentacao.Pessoa,
				EmpresaMovimentacao = Movimentacao.Empresa,
				IndicadorOperacaoMovimentacao = Movimentacao.IndicadorOperacao,
				IndicadorPresencaCompradorMovimentacao = Movimentacao.IndicadorPresencaComprador,
				NaturezaOperacaoMovimentacao = Movimentacao.NaturezaOperacao,
				TipoMovimentacao = Movimentacao.Tipo,
				QuantidadeVendidaMovimentacao = Movimentacao.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id)).Sum(x => x.QuantidadeInformada)

			};

			itemDto.DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia;

			return itemDto;
		}

		/// <summary>
		/// Saves DAV orders in the background. The first save (Numero 0) sends the whole order.
		/// After that, only the new item and the current receivables are sent, together with the
		/// number, version and Id.
		/// </summary>
		private async void SalvarDav(ItemDto itemDto)
		{
			if (!Movimentacao.Dav)
				return;

			var movimentacaoDto = Movimentacao.Numero == 0
				? Movimentacao
				: new MovimentacaoDto
				{
					Numero = Movimentacao.Numero,
					Versao = Movimentacao.Versao,
					Id = Movimentacao.Id,
					Itens = new List<ItemDto> { itemDto },
					PagamentosRecebimentos = Movimentacao.PagamentosRecebimentos
				};

			// The continuation copies the saved number, version and Id back, so the next save
			// takes the partial branch and carries the current version.
			await _service.Canal<IMovimentacaoSaidaModuleService, Task<InformacaoMovimentacaoDto>>(service =>
				service.SalvarDavOrdemServico(movimentacaoDto))
				.ContinueWith(task =>
				{
					if (task.IsFaulted)
					{
						// Errors are shown on the main thread because the continuation may run
						// elsewhere.
						ThreadPrincipal.Executar(() => HelperException.ShowLastException(task.Exception));
						return;
					}

					var result = task.Result;
					Movimentacao.Numero = result.Numero;
					Movimentacao.Versao = result.Versao;
					Movimentacao.Id = result.Id;
				});
		}

		private PessoaDto ObterTecnicoVendedor()
		{
			if (!TecnicosVendedores.PossuiItemSelecionado)
				return new PessoaDtoNull();

			// "Nenhum" is the placeholder entry added by IniciarListaTecnicosVendedores and means
			// no responsible person.
			return !TecnicosVendedores.ItemSelecionado.Id.Equals("Nenhum")
				? TecnicosVendedores.ItemSelecionado
				: new PessoaDtoNull();
		}

		private bool PodeRemoverItem(object item)
		{
			// Only items that are not yet cancelled can be removed, so an item is never cancelled
			// twice.
			return item is ItemDto dto && !dto.Cancelado;
		}

		private void RemoverItem(object item)
		{
			// Under PAF or when removed DAV items are kept, removal is a cancellation, and the
			// loader text says so.
			LoaderProcessoService.MostrarLoader(DadosSistema.IsPaf || DadosSistema.ManterItemRemovidoDav ? "Cancelando item" : "Excluindo item");

			try
			{
				// A missing permission ends the method here; the finally block still hides the
				// loader.
				if (DadosSistema.AutenticacaoService.Instancia
					.VerificarPermissao<MovimentacaoSaida, PermitirCancelarItemDocumentoFiscal>() == null)
					return;

				var itemDto = item as ItemDto;

				if (DadosSistema.IsPaf || DadosSistema.ManterItemRemovidoDav)
				{
					// The cancelled item stays on the order, and the !Cancelado filter keeps it
					// out of the receivable total.
					itemDto.Cancelado = true;
				}
				else
				{
					// Otherwise the item is dropped by its number; the items that remain keep
					// their numbers.
					var itens = Movimentacao.Itens.Where(x => x.Numero != itemDto.Numero);
					Movimentacao.Itens = itens.ToListEmptyWhenNull();
				}

				Movimentacao.PagamentosRecebimentos = new List<PagamentoRecebimentoDto> { ObterDtoCriarRecebimento() };

				// Saves the changed order at once and blocks; only the returned version is copied
				// back, so the next update is sent with the current version.
				var resultado = _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<MovimentacaoDto>>(x =>
					x.AtualizarAsync(Movimentacao)).Result;

				Movimentacao.Versao = resultado.Versao;
				Movimentacao.CalculadoPeloSistema = true;

				RaisePropertyChanged(() => Movimentacao);
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
			finally
			{
				LoaderProcessoService.EsconderLoader();
			}
		}

		private void Gravar()
		{
			// Passes the order with its items to the left panel, marks the main right panel to
			// focus its add-DAV action, then leaves this panel.
			_seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
			_seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoAdicionarDavOs(true);

			_seletorDireito.Voltar();
		}

		public string InformacaoPesquisa
		{
			get => GetProperty(() => InformacaoPesquisa);
			set => SetProperty(() => InformacaoPesquisa, value);
		}

		/// <summary>
		/// Accepts an item when its identifier equals the search text exactly, or it is a sellable
		/// plain product that is not fuel, or it is a plain service. Because &amp;&amp; binds
		/// tighter than ||, the fuel message applies only when none of the three holds.
		/// </summary>
		public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa)
		{
			return new ValidateParameter<ProdutoServicoEmpresaDto>(x =>
				x.ProdutoServico.Id.Equals(informacaoPesquisa) ||
				x.Vendavel && x.ProdutoServico.Produto.IsExactlyObject<ProdutoDto>() &&
				x.ProdutoServico.Tipo != TipoProdutoServico.Combustivel ||
				x.ProdutoServico.Servico.IsExactlyObject<ServicoDto>(),
				"Produtos do tipo 'Combustível' só podem ser vendidos a partir da importação de abastecimentos.");
		}

		private void NavegarProdutoServicoListaView()
		{
			// The list view gets CriarItem as its selection callback, the same validation, and the
			// search text to prefill.
			var itemSelecionado = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CriarItem, ValidarProdutoServicoSelecionado(InformacaoPesquisa));
			itemSelecionado.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);

			_navegar(itemSelecionado);
		}

		private void CriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
		{
			// Clears any authorization left from the previous item, so a new one has to be
			// granted.
			Autorizacao = null;

			// Example: stock balance 10, physical stock 12, and 4 already on the order give limits
			// of 6 and 8 for ValidarQuantidade.
			var quantidadeJaExistenteNaOs = Movimentacao.Itens
				.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaDto.Id))
				.Sum(x => x.Quantidade);

			_diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeJaExistenteNaOs;
			_diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - quantidadeJaExistenteNaOs;

			ProdutoServicoEmpresa = produtoServicoEmpresaDto;
			MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;

			// Fills the list on the main thread, because this can be reached as a callback from
			// the list view.
			ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);

			// Sets the quantity to 1, which runs ValidarQuantidade; if stock is refused without an
			// authorization, the item is dropped.
			if (!ValidarQuantidadeCallbackProdutoServico())
			{
				InicializarPropriedades();
				return;
			}

			// Only products with a grade, lot or serial stock get a stock view model; services and
			// normal stock clear it.
			if (ProdutoServicoEmpresa.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() &&
			    !produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal)
			{
				TipoEstoque = new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque)
					.ObterTipoEstoque().ViewModelBase;

				TipoEstoque.ProjectedAsViewModel();
				// The stock view model calls SetarQuantidade when its selection changes, so the
				// panel quantity follows it.
				TipoEstoque.ActionSetarQuantidade(SetarQuantidade);

				// A barcode that matches a single grade skips the stock screen; otherwise the
				// screen opens and reports back through SetarQuantidade.
				if (!PesquisarGrade())
					_navegarEstoque(TipoEstoque.EstoqueCommandParameter, SetarQuantidade);
			}
			else
			{
				TipoEstoque?.Dispose();
				TipoEstoque = null;
				// Set directly, because the TipoEstoque setter callback runs only when the value
				// actually changes.
				PodeInformarQuantidade = false;
			}

			// Without a price table the current sale price is used; otherwise the price entry for
			// the order's table is used.
			Preco = Movimentacao.TabelaPreco.Is<TabelaPrecoDtoNull>()
				? produtoServicoEmpresaDto.Preco.PrecoVendaVigente
				: produtoServicoEmpresaDto.Preco.ItensTabelaPreco
					.FirstOrDefault(x => x.TabelaPrecoReferencia == Movimentacao.TabelaPreco.Id)
					.Preco;

			RaisePropertyChanged(() => PodeAlterarPreco);

			InformacaoPesquisa = produtoServicoEmpresaDto.ToText;
			// Setting this to true runs MudarFoco, which moves focus to the quantity field.
			PodeFocoQuantidade = true;
		}

		protected void SetarQuantidade()
		{
			// Takes the quantity chosen on the stock view model, or 0 when there is none; the
			// setter then revalidates it.
			Quantidade = TipoEstoque?.Quantidade ?? 0;
		}

		/// <summary>
		/// Somente pesquisa os códigos de barras para entrar na tela de grade diretamente.
		/// </summary>
		/// <returns>Retorna verdadeiro caso a grade seja a informada ou falso caso não tenha selecionado a grade.</returns>
		private bool PesquisarGrade()
		{
			// Removes diacritics and lower-cases the text so the barcode compare ignores accents
			// and case.
			var informacaoPesquisa = HelperString.RemoveDiacritics(InformacaoPesquisa).ToLower();
			return PesquisarEstoqueGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueGradeDto, informacaoPesquisa)
				   || PesquisarEstoqueLoteGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueLoteDto, informacaoPesquisa);
		}

		private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
		{
			// A null means the stock is not a grade stock (the caller's as cast failed).
			if (grade.IsNull()) return false;

			var gradeSelecionada =
				grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));

			// The barcode must match a grade whose own stock is normal. That grade then gets
			// quantity 1 and becomes the only grade on the stock view model's DTO.
			if (!gradeSelecionada.IsNotNull() || !gradeSelecionada.Estoque.IsNormal) return false;

			gradeSelecionada.Estoque.Quantidade = 1;
			TipoEstoque.Dto.To<EstoqueGradeDto>().Grades = new List<GradeDto> { gradeSelecionada };
			return true;
		}

		private bool PesquisarEstoqueLoteGrade(EstoqueLoteDto lote, string informacaoPesquisa)
		{
			if (lote.IsNull())
				return false;

			// Checks only lots that hold grade stock; Any stops at the first lot whose grade
			// matches, and later lots are not searched.
			return lote.Lotes
				.Where(a => a.Estoque.Is<EstoqueGradeDto>())
				.Select(x => PesquisarEstoqueGrade(x.Estoque as EstoqueGradeDto, informacaoPesquisa))
				.Any(a => a);
		}

		protected bool ValidarQuantidadeCallbackProdutoServico()
		{
			Quantidade = 1;

			// Passes when the quantity of 1 was accepted, or when an authorization was granted
			// while it was checked.
			return !EstoqueNegativo || Autorizacao.IsNotNull();
		}

		public TipoEstoqueBaseViewModel TipoEstoque
		{
			get => GetProperty(() => TipoEstoque);
			set => SetProperty(() => TipoEstoque, value, () =>
			{
				// Quantity input is enabled only while a stock-type view model exists.
				PodeInformarQuantidade = TipoEstoque != null;
			});
		}

		public bool PodeInformarQuantidade
		{
			get => GetProperty(() => PodeInformarQuantidade);
			set => SetProperty(() => PodeInformarQuantidade, value);
		}

		public bool PodeFocoQuantidade
		{
			get => GetProperty(() => PodeFocoQuantidade);
			// Every change runs MudarFoco, which moves focus to the quantity field or the
			// description field.
			set => SetProperty(() => PodeFocoQuantidade, value, MudarFoco);
		}

		private void MudarFoco()
		{
			if (PodeFocoQuantidade)
			{
				MudarFocoQuantidade();
			}
			else
			{
				// Flips the flag instead of setting it true, so each call raises a change the view
				// can react to; the 100 passed to DormirAsync delays the flip.
				DormirAsync(100, o => FocoDescricaoItem = !FocoDescricaoItem);
			}
		}

		public bool FocoDescricaoItem
		{
			get => GetProperty(() => FocoDescricaoItem);
			set => SetProperty(() => FocoDescricaoItem, value);
		}

		private void MudarFocoQuantidade()
		{
			DormirAsync(100, o => FocoQuantidade = !FocoQuantidade);
		}

		public bool FocoQuantidade
		{
			get => GetProperty(() => FocoQuantidade);
			set => SetProperty(() => FocoQuantidade, value);
		}

		/// <summary>
		/// Hours as text: 1.5 gives hour 1 and minute 30, shown as "001:30". The setter takes a
		/// 3-character and a 2-character piece; hours 1 and minutes 30 make 90 minutes, which gives
		/// 1.5.
		/// </summary>
		public string QuantidadeEmHorasDisplay
		{
			get
			{
				var parteHora = (int)Quantidade;
				var parteMinuto = (int)Math.Round((Quantidade - (int)Quantidade) * 60);

				return $"{parteHora.ToStringLeftZero(3)}:{parteMinuto.ToStringLeftZero(2)}";
			}
			set
			{
				var parteHora = value.CopiarTexto(Sentido.DireitaParaEsquerda, 3).ToInt();
				var parteMinuto = value.CopiarTexto(Sentido.EsquerdaParaDireita, 2).ToInt();
				var quantidadeMinutos = parteHora * 60 + parteMinuto;
				Quantidade = quantidadeMinutos / (decimal)60;
			}
		}

		public DateTime QuantidadeEmHora
		{
			get
			{
				// 2.25 becomes 135 minutes, formatted "02:15" and parsed as today's date at 02:15.
				// Only the hours within a day are kept by the hh format.
				var quantidadeMinutos = TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60));
				_quantidadeEmHora = Convert.ToDateTime(quantidadeMinutos.ToString("hh':'mm"));
				return GetProperty(() => _quantidadeEmHora);
			}
			set
			{
				// Converts back from the time of day: 02:15 gives 135 / 60 = 2.25.
				Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;
				SetProperty(() => QuantidadeEmHora, value);
			}
		}

		public decimal Quantidade
		{
			get => GetProperty(() => Quantidade);
			// ValidarQuantidade runs only when the value actually changes.
			set => SetProperty(() => Quantidade, value, ValidarQuantidade);
		}

		public decimal Preco
		{
			get => GetProperty(() => Preco);
			set => SetProperty(() => Preco, value);
		}

		/// <summary>
		/// The price can be edited only for a real product, when discounts are allowed, when the
		/// product has no discount limit, and not on a DAV under PAF-ECF.
		/// </summary>
		public bool PodeAlterarPreco => ProdutoServicoEmpresa.IsExactlyObject<ProdutoServicoEmpresaDto>() &&
										DadosSistema.PermitirDesconto &&
										ProdutoServicoEmpresa.LimiteDesconto == 0 &&
										(!Movimentacao.Dav || !DadosSistema.IsPafEcf);

		public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; protected set; }

		/// <summary>
		/// Services skip every stock check. The zero check also stops the re-entry caused by
		/// setting Quantidade to 0 at the end. Example with limits 6 and 8: quantity 5 passes; 7
		/// asks and needs permission; 9 only warns. Refusals reset the quantity and set
		/// EstoqueNegativo.
		/// </summary>
		protected void ValidarQuantidade()
		{
			if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico) return;

			ValidarQuantidadeMinima();

			if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Movimentacao.Tipo) || Quantidade == decimal.Zero)
				return;

			if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
				return;

			if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
			{
				if (DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa()).Equals(MessageBoxResult.Yes))
				{
					// The authorization is kept and later attached to the item by CriarItemDto.
					Autorizacao = _autenticacaoService.Instancia
						.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();

					if (Autorizacao.IsNotNull())
						return;
				}
			}
			else
			{
				DialogoFactory.MostrarDialogoConfirma($"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!");
			}

			Quantidade = 0;
			EstoqueNegativo = true;
		}

		/// <summary>
		/// Indica se o estoque como negativo.
		/// </summary>
		public bool EstoqueNegativo
		{
			get => GetProperty(() => EstoqueNegativo);
			set => SetProperty(() => EstoqueNegativo, value);
		}

		/// <summary>
		/// A autorização informada pelo usuário.
		/// </summary>
		private AutorizacaoDto Autorizacao { get; set; }

		/// <summary>
		/// Only a warning: with stock 10, minimum 3 and quantity 7, 10 - 7 = 3 &lt;= 3, so the
		/// message is shown, but the quantity stays.
		/// </summary>
		private void ValidarQuantidadeMinima()
		{
			if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima == decimal.Zero)
				return;

			if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
				return;

			if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - Quantidade <= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
				DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima}.");
		}

		private string MessagemQuantidadeSaldoNegativa()
		{
			return $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
				   $"Porém, a quantidade em estoque é de {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade}. " +
				   "Continuar?";
		}

		public bool MostrarQuantidadeEmHora
		{
			get => GetProperty(() => MostrarQuantidadeEmHora);
			set => SetProperty(() => MostrarQuantidadeEmHora, value);
		}

		/// <summary>
		/// Must run before searching, because CriarItem and the receivable code read Movimentacao;
		/// the object selector shows only when Objetos.Numero exceeds 1.
		/// </summary>
		public void Preencher(MovimentacaoDto movimentacaoDto)
		{
			Movimentacao = movimentacaoDto;

			Objetos.Limpar();
			Objetos.Adicionar(Movimentacao.Objetos);

			MostrarObjeto = Objetos.Numero > 1;

			var objetoPesquisaTecnicos = new PesquisaDto
			{
				Informacao = new PesquisaPessoaDto { TipoPessoaCadastro = TipoPessoaCadastro.Tecnico },
				Pagina = 1,
				Tamanho = 100
			};

			var objetoPesquisaVendedores = new PesquisaDto
			{
				Informacao = new PesquisaPessoaDto { TipoPessoaCadastro = TipoPessoaCadastro.Vendedor },
				Pagina = 1,
				Tamanho = 100
			};

			// Both lookups block and load only the first page of 100 active technicians or
			// salespeople.
			_tecnicos = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x =>
				x.PesquisarAtivosAsync(objetoPesquisaTecnicos)).Result.Lista.Cast<PessoaDto>();

			_vendedores = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x =>
				x.PesquisarAtivosAsync(objetoPesquisaVendedores)).Result.Lista.Cast<PessoaDto>();

			InicializarPropriedades();
		}

		public MovimentacaoDto Movimentacao
		{
			get => GetProperty(() => Movimentacao);
			set => SetProperty(() => Movimentacao, value);
		}

		public bool MostrarObjeto
		{
			get => GetProperty(() => MostrarObjeto);
			set => SetProperty(() => MostrarObjeto, value);
		}

		public string TecnicoVendedor
		{
			get => GetProperty(() => TecnicoVendedor);
			set => SetProperty(() => TecnicoVendedor, value);
		}

		private void IniciarListaTecnicosVendedores()
		{
			TecnicosVendedores.Limpar();
			// The placeholder entry always comes first; ObterTecnicoVendedor maps it to the null
			// person.
			TecnicosVendedores.Adicionar(new PessoaDto { Nome = "Nenhum", Id = "Nenhum" });
		}

		/// <summary>
		/// Services list technicians and products list salespeople. The order's responsible person
		/// is preselected when present; otherwise the first entry is. The label changes to
		/// "Vendedor" only for products, and InicializarPropriedades resets it to "Técnico".
		/// </summary>
		private void PreencherListaTecnicosVendedores()
		{
			IniciarListaTecnicosVendedores();

			if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico)
			{
				TecnicosVendedores.Adicionar(_tecnicos);

				if (Movimentacao.TecnicoResponsavel.IsNot<PessoaDtoNull>())
					TecnicosVendedores.Posicionar(x => x.Id.Equals(Movimentacao.TecnicoResponsavel.Id));
				else
					TecnicosVendedores.PosicionarNoPrimeiro();
			}
			else
			{
				TecnicosVendedores.Adicionar(_vendedores);

				if (Movimentacao.VendedorResponsavel.IsNot<PessoaDtoNull>())
					TecnicosVendedores.Posicionar(x => x.Id.Equals(Movimentacao.VendedorResponsavel.Id));
				else
					TecnicosVendedores.PosicionarNoPrimeiro();

				TecnicoVendedor = "Vendedor";
			}
		}

		public string Observacao
		{
			get => GetProperty(() => Observacao);
			set => SetProperty(() => Observacao, value);
		}

		#region IPainel

		public void FecharMethod()
		{
			_seletorDireito.Voltar();
		}

		public void Load()
		{

		}

		public void UnLoad()
		{
			// Releases the stock-type view model when the panel unloads; InicializarPropriedades
			// also disposes it on each reset.
			TipoEstoque?.Dispose();
		}

		public bool PodeVoltar()
		{
			return true;
		}

		#endregion

		public ICommand PesquisarProdutoServicoCommand { get; set; }
		public ICommand RemoverProdutoServicoCommand { get; set; }
		public ICommand AdicionarItemCommand { get; }
		public ICommand RemoverItemCommand { get; }
		public ICommand MudarFocoQuantidadeCommand { get; }
		public ICommand F7Command { get; }

	}
}
