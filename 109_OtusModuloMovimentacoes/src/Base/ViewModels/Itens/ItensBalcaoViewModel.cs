/*
 * Manages the item grid of a counter sale built on a MovimentacaoDto, along with its header totals
 * for discount, surcharge, freight and insurance. Services reach it only through delegates passed
 * to the constructor: product search, item creation, kit expansion, item recalculation,
 * stock-screen navigation, authorization prompts, whole-movement recalculation and scale reading.
 * Adding an item runs Adicionar, then the search callback, CallbackProdutoServico (quantity,
 * scale, grade), AdicionarItem (price and stock checks) and finally _criarItem, whose result is
 * appended to both Dto.Itens and the Itens list. Edits to one item go through _obterItemCalculado
 * and come back in AdicionarItemEditado. Per-operation fields are shared between these steps and
 * reset by LimparPropriedades once an operation ends.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using NClone;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens
{
	/// <summary>
	/// Keeps two views of the items in step: Dto.Itens for the movement data and Itens for the
	/// bound list. Every add, edit or cancel updates both, then recomputes totals.
	/// </summary>
	public class ItensBalcaoViewModel : ViewModelDtoBase<MovimentacaoDto>
	{
		#region Event Handler
		/// <summary>
		/// Raised from the Total setter each time the computed total changes.
		/// </summary>
		public event EventHandler AtualizouTotalEvent;
		#endregion

		/// <summary>
		/// Looks up a product by search text or id and hands the result to the callback.
		/// </summary>
		private readonly Action<string, Action<ProdutoServicoEmpresaDto>> _pesquisarProdutoServico;
		/// <summary>
		/// Builds a full item from the draft ItemDto and passes it back through the callback.
		/// </summary>
		private readonly Action<ItemDto, Action<ItemDto>> _criarItem;
		/// <summary>
		/// Expands a kit for a quantity into items; AdicionarKit always passes an
		/// OperacaoFiscalDtoNull.
		/// </summary>
		private readonly Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>> _criarItensKit;
		/// <summary>
		/// Recalculates one item; every caller here passes AdicionarItemEditado as the callback.
		/// </summary>
		private readonly Action<ItemDto, Action<ItemDto>> _obterItemCalculado;
		/// <summary>
		/// Opens the stock-selection screen for grade or lot stock and runs the action once the
		/// user confirms.
		/// </summary>
		private readonly Action<ISelecaoCommandParameter, Action> _navegarEstoque;
		/// <summary>
		/// Asks for an authorization; callers treat a null result as refused.
		/// </summary>
		private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
		/// <summary>
		/// Asks for a discount authorization; the returned LimiteDesconto and Direito decide how
		/// far the discount may go.
		/// </summary>
		private readonly Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;
		/// <summary>
		/// Set only for non-normal stock; when present, its Quantidade and Dto replace the typed
		/// quantity and a plain EstoqueDto.
		/// </summary>
		private TipoEstoqueBaseViewModel _tipoEstoque;
		private ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;
		private AutorizacaoDto _autorizacao;
		/// <summary>
		/// Quantity for the current add or edit, after barcode conversion factor, scale reading or
		/// manual entry.
		/// </summary>
		private decimal _quantidadeInformada;
		private readonly CondicaoEspecialService _condicaoEspecialService;
		private string _pesquisaProduto;
		/// <summary>
		/// Recalculates the whole movement; CalcularMovimentacao and AdicionarItem invoke it.
		/// </summary>
		protected readonly Action ObterMovimentacaoCalculada;
		/// <summary>
		/// Reads a weight from the scale; a thrown error or a value of zero or less falls back to
		/// manual entry.
		/// </summary>
		private readonly Func<Task<decimal>> _capturarPeso;
		/// <summary>
		/// While true, ValidarDesconto, ValidarAcrescimo and CalcularMovimentacao return at once,
		/// so property writes made during projection or recalculation do not trigger new
		/// validations.
		/// </summary>
		private bool _calculando;
		/// <summary>
		/// True when the scanned barcode already carries the quantity, so the scale is not read.
		/// </summary>
		private bool _barrasComInformacao;


		public ItensBalcaoViewModel(MovimentacaoDto movimentacaoDto, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ItemDto, Action<ItemDto>> criarItem,
									Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>> criarItensKit, Action<ItemDto, Action<ItemDto>> obterItemCalculado,
									Action<ISelecaoCommandParameter, Action> navegarEstoque, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
                                    Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Action obterMovimentacaoCalculada, Func<Task<decimal>> capturarPeso) : base(movimentacaoDto)
		{
			_pesquisarProdutoServico = pesquisarProdutoServico;
			_criarItem = criarItem;
			_criarItensKit = criarItensKit;
			_obterItemCalculado = obterItemCalculado;
			_navegarEstoque = navegarEstoque;
			_permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
			_permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
			OrdenarItensCommand = new DelegateCommand(OrdenarItens);
			ObterMovimentacaoCalculada = obterMovimentacaoCalculada;
            _capturarPeso = capturarPeso;
            _condicaoEspecialService = new CondicaoEspecialService();
        }

        #region Propriedades

        public ICommand OrdenarItensCommand { get; set; }
		/// <summary>
		/// Sorts by product description, copies that order back into Dto.Itens, then renumbers from
		/// 1 so Numero matches the new order.
		/// </summary>
		private void OrdenarItens()
		{
			Itens.Ordenar(x => x.ProdutoServico.Descricao, null);
			Dto.Itens = new List<ItemDto>(Itens.Itens);
			RaisePropertyChanged(() => Itens);
			NumerarItens();
        }

		public bool ExibirFrete => Frete > default(decimal);

		/// <summary>
		/// The setter copies the value to Dto.TotalFrete and refreshes ExibirFrete, which is true
		/// only for freight above zero.
		/// </summary>
		public decimal Frete
		{
			get { return GetProperty(() => Frete); }
			set
			{
				SetProperty(() => Frete, value, () =>
				{
					Dto.TotalFrete = Frete;
					RaisePropertyChanged(() => ExibirFrete);
				});
			}
		}

		public decimal Seguro
		{
			get { return GetProperty(() => Seguro); }
			set
			{
				SetProperty(() => Seguro, value, () =>
				{
					Dto.TotalSeguro = Seguro;
				});
			}
		}

		/// <summary>
		/// After each change the setter runs ValidarAcrescimo, which may reset the value to zero or
		/// push it into Dto.TotalOutrasDespesas.
		/// </summary>
		public decimal Acrescimo
		{
			get { return GetProperty(() => Acrescimo); }
			set { SetProperty(() => Acrescimo, value, ValidarAcrescimo); }
		}
		/// <summary>
		/// After each change the setter runs ValidarDesconto; the value shown is also rewritten by
		/// AtualizarTotais from the items' proportional discounts.
		/// </summary>
		public decimal Desconto
		{
			get { return GetProperty(() => Desconto); }
			set { SetProperty(() => Desconto, value, ValidarDesconto); }
		}

		/// <summary>
		/// The discount amount used on the priority and authorized branches of ValidarDesconto,
		/// where it becomes Dto.TotalDescontoAplicado in place of Desconto.
		/// </summary>
		public decimal DescontoAplicado
		{
			get { return GetProperty(() => DescontoAplicado); }
			set { SetProperty(() => DescontoAplicado, value); }
		}

		/// <summary>
		/// When set, an over-limit header discount is accepted after a warning. The flag is cleared
		/// after use and by LimparPropriedades.
		/// </summary>
		public bool DescontoPrioritario { get; set; }

		/// <summary>
		/// Decides whether the header discount goes into Dto.TotalDescontoAplicado and a movement
		/// recalculation. Rejected values are reset to zero.
		/// </summary>
		private void ValidarDesconto()
		{
			if (_calculando || Dto.Total == default(decimal)) return;
			// The starting limit is the items' combined value limit minus the discount they
			// already carry.
			var limiteDescontoItens
				= Dto.Itens.Sum(a => a.ValorLimiteDesconto) - Dto.Itens.Sum(a => a.TotalDesconto);
			// A discount equal to or above the total is never kept.
			if (Desconto >= Total)
			{
				Desconto = default(decimal);
				Dto.TotalDescontoAplicado = default(decimal);
				CalcularMovimentacao();
				return;
			}
			else
			{
				var limiteDescontoUsuario = DadosSistema.LimiteDescontoUsuario;
				// Example: items with TotalBruto 100 and 50, a user limit of 10% and no typed
				// discounts give 15; product limits of 5% each give 7.5 on the next line. The
				// larger of the two wins.
				var percentualDescontoUsuario = Dto.Itens.Sum(a => a.TotalBruto * (limiteDescontoUsuario / 100)) - Dto.Itens.Sum(a => a.DescontoDigitado);
				var percentualDescontoProduto = Dto.Itens.Sum(a => a.TotalBruto * (a.LimiteDesconto / 100)) - Dto.Itens.Sum(a => a.DescontoDigitado);
				// Without a user limit, the value-based limit from the start of the method stays
				// in force.
				if (limiteDescontoUsuario > default(decimal))
				{
					limiteDescontoItens =
						percentualDescontoUsuario > percentualDescontoProduto
						? percentualDescontoUsuario
						: percentualDescontoProduto;
				}

				if (Desconto >= Total || Desconto > limiteDescontoItens)
				{
					if (DescontoPrioritario)
					{
						DialogoFactory.MostrarDialogoConfirma("Atenção! Desconto de cashback ultrapassa o limite de desconto, porém, ele é prioritário.");
						Dto.TotalDescontoAplicado = DescontoAplicado;
						CalcularMovimentacao();
						DescontoPrioritario = false;
						return;
					}

					// Set before the prompt so the value is already recorded if the flow reaches
					// the reset at the end of this branch.
					Dto.TotalDescontoAplicado = Desconto;

					var resultado = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?");
					if (resultado.Equals(MessageBoxResult.Yes))
					{
						var dto = _permitirVenderAcimaDoLimiteDeDesconto();
						if (dto.IsNotNull())
						{
							// The limit is rebuilt from the authorizer's percentage over gross
							// totals, minus the discount already on the items.
							limiteDescontoItens = Dto.Itens.Sum(a => a.TotalBruto * (dto.LimiteDesconto / 100)) - Dto.Itens.Sum(a => a.TotalDesconto);
							// The discount is accepted if the authorizer holds a real right (not
							// DireitoDtoNull) or if the authorizer's limit covers the discount.
							if (dto.Direito.GetType() != typeof(DireitoDtoNull) || limiteDescontoItens >= Desconto)
							{
								Dto.TotalDescontoAplicado = DescontoAplicado;
								if (dto.Direito.GetType() != typeof(DireitoDtoNull))
								{

									// With a real right, the authorization is attached to every
									// item and each item's limit is raised to 99.99%, so later
									// item checks allow almost any discount.
									foreach (var item in Dto.Itens)
									{
										var autorizacoes = item.Autorizacoes.ToListEmptyWhenNull();
										autorizacoes.Add(dto);
										item.Autorizacoes = autorizacoes;
										item.LimiteDesconto = 99.99m;
									}
								}
								else
								{
									// Without a right, each item takes on the authorizer's
									// percentage as its limit.
									foreach (var item in Dto.Itens)
									{
										item.LimiteDesconto = dto.LimiteDesconto;
									}
								}

								CalcularMovimentacao();
								return;
							}

							DialogoFactory.MostrarDialogoConfirma($"Excedido o limite de desconto do usuario informado : {dto.LimiteDesconto}%");
						}
					}

					// Reached when the user declines, no authorization is returned, or the
					// authorized limit is too low.
					Desconto = default(decimal);
					Dto.TotalDescontoAplicado = default(decimal);
					CalcularMovimentacao();
					return;
				}
				else if (Desconto > default(decimal) && Desconto < Dto.Total && (!Dto.Saida || Desconto <= limiteDescontoItens)
					|| Desconto == default(decimal) && Dto.TotalDescontoAplicado > default(decimal))
				{
					Dto.TotalDescontoAplicado = Desconto;
					CalcularMovimentacao();
					return;
				}
			}
			// Any other value, such as a negative discount, is dropped.
			Desconto = default(decimal);
		}

		/// <summary>
		/// Accepts a header surcharge between zero and the items' combined gross total. Example:
		/// gross 200 accepts up to 200; 250 shows "Acréscimo inválido!" and resets.
		/// </summary>
		private void ValidarAcrescimo()
		{
			if (_calculando || Dto.Total == default(decimal)) return;
			var limiteAcrescimoItens
				= Dto.Itens.Sum(a => a.TotalBruto);
			if (Acrescimo < 0 || Acrescimo > limiteAcrescimoItens)
			{
				// A zero value leaves without a message.
				if (Acrescimo == default(decimal)) return;
				DialogoFactory.MostrarDialogoConfirma("Acréscimo inválido!");
				Acrescimo = default(decimal);
				return;
			}
			else if (Acrescimo > default(decimal) && Acrescimo <= limiteAcrescimoItens
				|| Acrescimo == default(decimal) && Dto.TotalOutrasDespesas > default(decimal))
			{
				Dto.TotalOutrasDespesas = Acrescimo;
				CalcularMovimentacao();
				return;
			}
			Acrescimo = default(decimal);
		}

		/// <summary>
		/// The flag is raised before invoking the delegate so that property writes during the
		/// recalculation skip validation. Within this class it is lowered only at the end of
		/// ProjectedAsViewModel.
		/// </summary>
		private void CalcularMovimentacao()
		{
			if (_calculando) return;
			_calculando = true;
			ObterMovimentacaoCalculada?.Invoke();
		}

		#endregion

		#region Inserir itens

		/// <summary>
		/// Search text and barcode flag are kept in fields because the search callback and later
		/// steps read them; the quantity travels in the closure.
		/// </summary>
		public void Adicionar(string pesquisaProduto, decimal quantidade, bool barrasComInformacao)
		{
			_barrasComInformacao = barrasComInformacao;
			_pesquisaProduto = pesquisaProduto;
			_pesquisarProdutoServico(pesquisaProduto,
				produtoServicoEmpresaDto =>
				{
					CallbackProdutoServico(produtoServicoEmpresaDto, quantidade);
				});
		}

		/// <summary>
		/// Resets the state shared by one add or edit operation, so values from the previous
		/// product are not reused.
		/// </summary>
		private void LimparPropriedades()
		{
			_pesquisaProduto = string.Empty;
			_tipoEstoque = null;
			_produtoServicoEmpresaDto = null;
			_autorizacao = null;
			_quantidadeInformada = 0;
			DescontoPrioritario = false;
		}

		/// <summary>
		/// async void, so errors cannot reach the caller; any exception is caught and its message
		/// is shown in a dialog.
		/// </summary>
		private async void CallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, decimal quantidade)
		{
			try
			{
				_produtoServicoEmpresaDto = produtoServicoEmpresaDto;
				// If an alternative barcode matches the search text case-insensitively and has a
				// conversion factor above zero, the quantity is multiplied by it. Example:
				// quantity 2 with factor 12 gives 24. The second lookup matches case-sensitively
				// and uses the quantity itself when it finds nothing.
				_quantidadeInformada = (produtoServicoEmpresaDto.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.ToLower().Equals(_pesquisaProduto.ToLower()))?.FatorConversaoVenda ?? 0) <= 0
					? quantidade
					: quantidade * (produtoServicoEmpresaDto.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.Equals(_pesquisaProduto))?.FatorConversaoVenda ?? quantidade);
				// For a weighable product not sold by unit and without quantity in the barcode,
				// the scale reading replaces the quantity computed above.
				if (_produtoServicoEmpresaDto.ProdutoServico.Produto.Pesavel && !_produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsUnidade && !_barrasComInformacao)
				{
					try
					{
						_quantidadeInformada = await _capturarPeso();
						if (_quantidadeInformada <= 0)
						{
							SolicitarPeso();
						}
					}
					catch (Exception)
					{
						SolicitarPeso();
					}
				}
				// Only products whose stock is not normal (grade or lot) need a stock view model;
				// services and normal stock go straight to AdicionarItem.
				if (produtoServicoEmpresaDto.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() && !produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal)
				{
					_tipoEstoque = new TipoEstoqueSaidaViewModel(null, produtoServicoEmpresaDto.ProdutoEmpresa.Estoque).ObterTipoEstoque()
																.ViewModelBase;
					_tipoEstoque.ProjectedAsViewModel();
					// When the barcode identifies one grade entry, that entry is preselected with
					// quantity 1 and the item is added without opening the stock screen. Otherwise
					// the screen opens and AdicionarItem runs after confirmation.
					if (!PesquisarGrade())
					{
						_navegarEstoque(_tipoEstoque.EstoqueCommandParameter, AdicionarItem);
					}
					else
					{
						_tipoEstoque.Quantidade = _tipoEstoque.Dto.Quantidade;
						AdicionarItem();
					}
				}
				else
				{
					_tipoEstoque = null;
					AdicionarItem();
				}
			}
			catch (Exception ex)
			{
				DialogoFactory.MostrarDialogoConfirma(ex.Message);
			}
		}
		/// <summary>
		/// Shows the scale failure, then lets the user type the quantity; the dialog receives the
		/// current sale price and the PAF-ECF flag.
		/// </summary>
		private void SolicitarPeso()
		{
			DialogoFactory.MostrarDialogoConfirma("Não foi possível obter dados da balança.");
			_quantidadeInformada = DialogoFactory.MostrarDialogoLancamentoManual(_produtoServicoEmpresaDto.Preco.PrecoVendaVigente, DadosSistema.IsPafEcf);
		}

		/// <summary>
		/// Diacritics are removed from the search text and it is lowercased. The as-casts yield
		/// null for other stock kinds, which the helpers answer with false.
		/// </summary>
		private bool PesquisarGrade()
		{
			var pesquisa = _pesquisaProduto.RemoveDiacritics().ToLower();
			return PesquisarEstoqueGrade(_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque as EstoqueGradeDto, pesquisa) ||
					PesquisarEstoqueLoteGrade(_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque as EstoqueLoteDto, pesquisa);
		}

		/// <summary>
		/// Only the grade's barcode is lowercased before comparing, so it must match the normalized
		/// search text exactly.
		/// </summary>
		private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
		{
			if (grade.IsNull())
			{
				return false;
			}

			var gradeItem = grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));
			if (!gradeItem.IsNotNull() || !gradeItem.Estoque.IsNormal)
			{
				return false;
			}

			// Narrows the stock view model's grade list to the matched entry and fixes its
			// quantity at 1.
			gradeItem.Estoque.Quantidade = 1;
			(_tipoEstoque.Dto.To<EstoqueGradeDto>()).Grades = new List<GradeDto> { gradeItem };
			return true;
		}

		/// <summary>
		/// Checks the grade stocks inside each lot. Any stops at the first match, and because
		/// Select is lazy the remaining lots are not searched.
		/// </summary>
		private bool PesquisarEstoqueLoteGrade(EstoqueLoteDto lote, string informacaoPesquisa)
		{
			if (lote.IsNull())
			{
				return false;
			}

			return lote.Lotes.Where(a => a.Estoque.Is<EstoqueGradeDto>())
							.Select(x => PesquisarEstoqueGrade(x.Estoque as EstoqueGradeDto, informacaoPesquisa))
							.Any(a => a);
		}

		/// <summary>
		/// Builds the draft item for the current product, checks price and stock, then hands it to
		/// _criarItem. Selling below cost throws unless the user has the
		/// PermitirVenderAbaixoPrecoCusto permission.
		/// </summary>
		private void AdicionarItem()
		{
			var preco = Precos.ObterPreco(_produtoServicoEmpresaDto, Dto);
			if (preco < _produtoServicoEmpresaDto.Preco.Custo.Valor &&
				DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida,
																				PermitirVenderAbaixoPrecoCusto>() == null)
			{
				throw new Exception("Venda com preço abaixo do preço de custo não permitida.");
			}

			// Without a stock view model, tare is subtracted from the quantity. Example: 1.250
			// read with tare 0.050 gives 1.200, used both as the item quantity and as the stock
			// quantity.
			var itemDto = new ItemDto
			{
				ProdutoServicoEmpresaReferencia = _produtoServicoEmpresaDto.Id,
				PrecoUnitarioInformado = preco,
				QuantidadeInformada = _tipoEstoque.IsNotNull() ? _tipoEstoque.Quantidade
					: (_produtoServicoEmpresaDto.ProdutoEmpresa.Tara > 0
						? _quantidadeInformada - _produtoServicoEmpresaDto.ProdutoEmpresa.Tara
						: _quantidadeInformada),
				Estoque = !_tipoEstoque.IsNotNull() ?
				new EstoqueDto
				{
					Id = _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Id,
					Quantidade = _produtoServicoEmpresaDto.ProdutoEmpresa.Tara > 0
						? _quantidadeInformada - _produtoServicoEmpresaDto.ProdutoEmpresa.Tara
						: _quantidadeInformada
				} : _tipoEstoque.Dto,
				VendedorResponsavel = Dto.VendedorResponsavel,
				TabelaPreco = Dto.TabelaPreco,
				LimiteDesconto = _produtoServicoEmpresaDto.LimiteDesconto,
				CondicaoEspecial = _produtoServicoEmpresaDto.CondicaoEspecial,
				CalculadoPeloSistema = Dto.CalculadoPeloSistema,
				PessoaMovimentacao = Dto.Pessoa,
				EmpresaMovimentacao = Dto.Empresa,
				IndicadorOperacaoMovimentacao = Dto.IndicadorOperacao,
				IndicadorPresencaCompradorMovimentacao = Dto.IndicadorPresencaComprador,
				NaturezaOperacaoMovimentacao = Dto.NaturezaOperacao,
				TipoMovimentacao = Dto.Tipo,
				QuantidadeVendidaMovimentacao = Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(_produtoServicoEmpresaDto.Id)).Sum(x => x.QuantidadeInformada),
				DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
			};

			// A zero quantity or a failed stock check discards the product and clears the
			// operation state.
			if (itemDto.QuantidadeInformada == 0 || !PodeAdicionarItem())
			{
				LimparPropriedades();
				return;
			}

			// The result of this first check is not used; the check after creation passes the
			// non-cancelled items.
			_condicaoEspecialService.VerificarCondicaoEspecial(itemDto);

			_criarItem(itemDto, (item) =>
			{
				// The new item is numbered after the existing ones and appended to Dto.Itens
				// before Adicionar puts it in the list. If the special-condition check then
				// reports a change, the whole movement is recalculated.
				item.Numero = Dto.Itens.Count() + 1;
				AlterarItensDto(new List<ItemDto>(Dto.Itens) { item });
				Adicionar(item);
				if (_condicaoEspecialService.VerificarCondicaoEspecial(itemDto, Itens.Itens.Where(x => !x.Cancelado)))
				{
					ObterMovimentacaoCalculada();
                }
            });
		}

		private bool ProdutoSelecionado => _produtoServicoEmpresaDto.ProdutoEmpresa
																	.IsNot<ProdutoEmpresaDtoNull>();

		/// <summary>
		/// Returns true without a stock check when there is no product, the movement type allows
		/// negative stock, the quantity is zero, or the product is a manufactured item with normal
		/// stock and automatic composition on. With utilizandoInsert, the selected item's current
		/// quantity is not counted against stock.
		/// </summary>
		private bool PodeAdicionarItem(bool utilizandoInsert = false)
		{
			ValidarQuantidadeMinima();
            if (!ProdutoSelecionado ||
				DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Dto.Tipo) ||
				_quantidadeInformada == default(decimal) ||
				(_produtoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.ProdutoFabricado
				&& _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal
				&& DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor))
			{
				return true;
			}

			// Example: saldo 10 with 4 already in the movement leaves 6; a request for 6 passes
			// here.
			if (_quantidadeInformada <= QuantidadeSaldoEQuantidadeMovimentacaoAtual(utilizandoInsert))
			{
				return true;
			}

			// If the saldo is short but physical stock covers the quantity, the user may continue
			// with a negative-saldo authorization, which is kept in _autorizacao.
			if (_quantidadeInformada <= QuantidadeEstoqueEQuantidadeMovimentacaoAtual(utilizandoInsert))
			{
				var resultado = DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa());
				if (resultado.Equals(MessageBoxResult.Yes))
				{
					_autorizacao = _permitirVenderEstoqueSaldoNegativo();
					if (_autorizacao.IsNotNull())
					{
						return true;
					}
				}
			}
			else
			{
				DialogoFactory.MostrarDialogoConfirma($"{_produtoServicoEmpresaDto.ProdutoServico.Descricao} atingiu estoque negativo!");
			}
			return false;
		}

		/// <summary>
		/// Available saldo is the stock's QuantidadeSaldo minus the non-cancelled quantity of the
		/// same product already in the movement.
		/// </summary>
		private decimal QuantidadeSaldoEQuantidadeMovimentacaoAtual(bool utilizandoInsert = false)
		{
			var movimentacao = Dto.Itens
				.Where(x => !x.Cancelado && x.ProdutoServicoEmpresaReferencia.Equals(_produtoServicoEmpresaDto.Id))
				.Sum(x => x.Quantidade);

			if (utilizandoInsert)
			{
				movimentacao -= Itens.ItemSelecionado.Quantidade;
			}
			var quantidadeEstoque = _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo;

			return quantidadeEstoque - movimentacao;
		}

		/// <summary>
		/// Same as the saldo version, but based on the physical Estoque.Quantidade.
		/// </summary>
		private decimal QuantidadeEstoqueEQuantidadeMovimentacaoAtual(bool utilizandoInsert = false)
		{
			var movimentacao = Dto.Itens
				.Where(x => !x.Cancelado && x.ProdutoServicoEmpresaReferencia.Equals(_produtoServicoEmpresaDto.Id))
				.Sum(x => x.Quantidade);

			if (utilizandoInsert)
			{
				movimentacao -= Itens.ItemSelecionado.Quantidade;
			}
			var quantidadeEstoque = _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade;

			return quantidadeEstoque - movimentacao;
		}

		/// <summary>
		/// Only warns and never blocks. Example: stock 10, minimum 3, request 7 leaves 3, which is
		/// at the minimum, so the alert shows. Items already in the movement are not subtracted.
		/// </summary>
		private void ValidarQuantidadeMinima()
		{
			if (_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeMinima == default(decimal))
			{
				return;
			}

			if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
			{
				return;
			}

			if (_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - _quantidadeInformada <= _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeMinima)
			{
				DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeMinima}.");
			}
		}

		private string MessagemQuantidadeSaldoNegativa()
		{
			return $"{_produtoServicoEmpresaDto.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
				$"Porém, a quantidade em estoque é de {_produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade}. " +
				$"Continuar?";
		}

		/// <summary>
		/// Replaces Dto.Itens ordered by Numero and recomputes totals. Totals come from the Itens
		/// list, so callers that change the list afterwards call AtualizarTotais again.
		/// </summary>
		private void AlterarItensDto(IEnumerable<ItemDto> itensDto)
		{
			Dto.Itens = itensDto.OrderBy(x => x.Numero);
			AtualizarTotais();
			RaisePropertyChanged(() => Itens);
		}

		/// <summary>
		/// Runs after Dto.Itens already holds the item; AtualizarTotais is repeated here because
		/// the list now contains it too.
		/// </summary>
		private void Adicionar(ItemDto item)
		{
			Itens.Adicionar(item);
			Itens.PosicionarNoUltimo();
			AtualizarTotais();
			LimparPropriedades();

			RecuperarFoco();
		}

		public void AdicionarKit(KitDto kit, decimal quantidade)
		{
			_criarItensKit(kit, quantidade, new OperacaoFiscalDtoNull(), AdicionarItens);
		}

		/// <summary>
		/// Kit items are numbered after the current items in order. Totals are recomputed again
		/// once Itens holds them, for the same reason as in Adicionar.
		/// </summary>
		private void AdicionarItens(IEnumerable<ItemDto> itens)
		{
			var itensDto = new List<ItemDto>(Dto.Itens);
			foreach (var item in itens)
			{
				item.Numero = itensDto.Count + 1;
				itensDto.Add(item);
			}
			AlterarItensDto(itensDto);
			Itens.Adicionar(itens);
			AtualizarTotais();
		}

		/// <summary>
		/// An item with a special condition in force today (from its start date to the end of its
		/// final day) takes every line of the same product with it. Otherwise only the selected
		/// line is affected.
		/// </summary>
		public void CancelarItem()
		{
			if (Itens.ItemSelecionado.Cancelado)
			{
				return;
			}

			var numeroItemSelecionado = Itens.ItemSelecionado.Numero;
            if (Itens.ItemSelecionado.CondicaoEspecial.IsNot<CondicaoEspecialDtoNull>() 
                && DateTime.Now >= Itens.ItemSelecionado.CondicaoEspecial.DataVigenciaInicial.Date && DateTime.Now <= Itens.ItemSelecionado.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())
            {
				if (DialogoFactory.MostrarDialogoSimNao("Todos os itens já lançados com o mesmo Produto/Serviço serão excluídos por possuírem condição especial no cadastro. Confirmar?") != MessageBoxResult.Yes)
				{
					AtualizarTotais();
					return;
				}

				_condicaoEspecialService.RemoverItemDasCondicoesEspeciais(Itens.ItemSelecionado);

				var itensRemover = Itens.Itens.Where(x => x.ProdutoServicoEmpresaReferencia == Itens.ItemSelecionado?.ProdutoServicoEmpresaReferencia).ToList();
				// Items of an unsaved movement are removed outright; for a saved movement they are
				// marked Cancelado and the list is cleared and refilled with the same objects.
				if (Dto.IsTransient())
				{
					AlterarItensDto(new List<ItemDto>(Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia != Itens.ItemSelecionado?.ProdutoServicoEmpresaReferencia)));
					foreach (var item in itensRemover)
					{
						Itens.Remover(item);
					}
				}
				else
				{
					var itens = new List<ItemDto>(Itens.Itens);
					foreach (var item in itensRemover)
					{
						item.Cancelado = true;
					}

					Itens.Limpar();
					Itens.Adicionar(itens);
				}
			}
			else
			{
				// For a restaurant or hotel item tied to a table or tab, the user chooses between
				// returning it to the table or cancelling it there without return. The value
				// returned by the service call is not used.
				if (DadosSistema.IsRestauranteOuHotel && Itens.PossuiItemSelecionado && !Itens.ItemSelecionado.ItemMesaContaReferencia.IsObjectIdDefaultOrEmpty() && Itens.ItemSelecionado.IsNotNull())
				{
					if (DialogoFactory.MostrarDialogoSimNao($"Retornar o item integralmente para a {DadosSistema.TipoRestaurante}") == MessageBoxResult.Yes)
					{
						DadosSistema.GetService()
						   .Canal<IRestauranteModuleService, Task>(x => x.ReabrirItensMesasContas(new[] { Itens.ItemSelecionado.ItemMesaContaReferencia }));
					}
					else
					{
						DadosSistema.GetService()
						   .Canal<IRestauranteModuleService, Task>(x =>
						   x.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(new[] { Itens.ItemSelecionado.ItemMesaContaReferencia }, DadosSistema.NomeUsuario));
					}
				}

				// In an unsaved movement the line is removed by its number and the remaining items
				// are renumbered from 1; a saved movement keeps the cancelled line and its number.
				if (Dto.IsTransient())
				{
					Itens.PosicionarNoProximo();
					AlterarItensDto(
						new List<ItemDto>(Dto.Itens.Where(x => x.Numero != numeroItemSelecionado)));
					Itens.Remover(Itens.Itens.FirstOrDefault(x => x.Numero == numeroItemSelecionado));
					NumerarItens();
				}
				else
				{
					var itens = new List<ItemDto>(Itens.Itens);
					Itens.ItemSelecionado.Cancelado = true;
					Itens.Limpar();
					Itens.Adicionar(itens);
				}
			}
			AtualizarTotais();
		}

		/// <summary>
		/// Counts only non-cancelled items whose fiscal operation adds to the invoice total. Total
		/// is set first because its setter updates Dto.Total, which the discount and surcharge
		/// validations read.
		/// </summary>
		public void AtualizarTotais()
		{
			Total = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.TotalLiquido);
			TotalBruto = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.TotalBruto);

			Desconto = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.DescontoProporcional);
			Acrescimo = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.OutrasDespesasProporcional);

			RaisePropertiesChanged(() => Total, () => TotalBruto);
		}

		/// <summary>
		/// Renumbers Dto.Itens from 1 in their current order, rebuilds the list from them and
		/// selects the first.
		/// </summary>
		private void NumerarItens()
		{
			var numeroAtual = 1;
			foreach (var item in Dto.Itens)
			{
				item.Numero = numeroAtual++;
			}
			Itens.Limpar();
			Itens.Adicionar(Dto.Itens);
			Itens.PosicionarNoPrimeiro();
		}

		#endregion Inserir itens

		#region Alterar itens

		[Valid]
		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ItemDto> Itens
		{
			get { return GetProperty(() => Itens); }
			set { SetProperty(() => Itens, value); }
		}

		/// <summary>
		/// TotalFinanceiro is summed from Dto.Itens and counts only items whose fiscal operation
		/// moves finance, so it can differ from Total.
		/// </summary>
		public decimal Total
		{
			get { return GetProperty(() => Total); }
			set
			{
				SetProperty(() => Total, value, () =>
				{
					Dto.Total = Total;
					Dto.TotalFinanceiro = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaFinanceiro).Sum(x => x.TotalLiquido);

					OnAtualizouTotalEvent();
				});
			}
		}

		public decimal TotalBruto
		{
			get { return GetProperty(() => TotalBruto); }
			set { SetProperty(() => TotalBruto, value); }
		}

		/// <summary>
		/// Input ending in "%" is a percentage of the item total; anything else is an amount. Minus
		/// signs are stripped, so "-10%" equals "10%", and an unreadable percentage becomes 0.
		/// </summary>
		public void AplicarDesconto(string value)
		{
			if (!Itens.PossuiItemSelecionado)
			{
				return;
			}
			if (string.IsNullOrWhiteSpace(value))
			{
				LimparPropriedades();
				return;
			}

			decimal desconto;
			if (value.Contains("%"))
			{
				decimal descontoPercentual;
				decimal.TryParse(value.Replace("%", "").Replace("-", ""), out descontoPercentual);
				// The discount is the difference between the item total and the rounded value
				// returned by Calculos.CalcularDesconto.
				desconto = Itens.ItemSelecionado.Total - HelperDecimal.ArredondarParaDuasCasasDecimais(Calculos.CalcularDesconto(Itens.ItemSelecionado.Total, descontoPercentual));
			}
			else
			{
				desconto = HelperString.ToDecimal(value.Replace("-", ""), 2, 0);
			}

			// The discount must be at least zero and below the item's gross total.
			if (desconto >= Itens.ItemSelecionado.TotalBruto || desconto < 0)
			{
				LimparPropriedades();
				throw new Exception("Desconto inválido");
			}
			// Example: TotalBruto 80, user limit 10% and product limit 5% give 8 and 4; with a
			// user limit set, the larger value, 8, becomes the limit.
			var limiteDescontoItens = Itens.ItemSelecionado.ValorLimiteDesconto;
			var limiteDescontoUsuario = DadosSistema.LimiteDescontoUsuario;
			var percentualDescontoUsuario = Itens.ItemSelecionado.TotalBruto * (limiteDescontoUsuario / 100);
			var percentualDescontoProduto = Itens.ItemSelecionado.TotalBruto * (Itens.ItemSelecionado.LimiteDesconto / 100);
			if (percentualDescontoUsuario > 0)
			{
				limiteDescontoItens =
					percentualDescontoUsuario > percentualDescontoProduto
					? percentualDescontoUsuario
					: percentualDescontoProduto;
			}

			if (desconto > limiteDescontoItens)
			{
				// The prompt appears only when the item or the user has a percentage limit;
				// otherwise the discount is applied as typed.
				if (Itens.ItemSelecionado.LimiteDesconto > 0 || limiteDescontoUsuario > 0)
				{
					var resultado = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?");
					if (resultado.Equals(MessageBoxResult.Yes))
					{
						var desc = _permitirVenderAcimaDoLimiteDeDesconto();
						if (desc.IsNotNull())
						{
							// Accepted when the authorizer holds an exact DireitoDto or a limit
							// above the item's. With the right, the authorization is stored on the
							// item and its limit is raised to 99.99%.
							if (desc.Direito.IsExactlyObject<DireitoDto>() || desc.LimiteDesconto > Itens.ItemSelecionado.LimiteDesconto)
							{
								Itens.ItemSelecionado.DescontoDigitado = desconto;
								Itens.ItemSelecionado.LimiteDesconto = desc.LimiteDesconto;
								_obterItemCalculado(Itens.ItemSelecionado, AdicionarItemEditado);
								if (desc.Direito.IsExactlyObject<DireitoDto>())
								{
									Autorizacao = desc;
									Itens.ItemSelecionado.LimiteDesconto = 99.99m;
								}

								return;
							}
							else
							{
								DialogoFactory.MostrarDialogoConfirma($"Excedido o limite de desconto do usuario informado : {desc.LimiteDesconto}%");
							}
						}
					}

					// A declined or refused authorization still recalculates the item with a
					// discount of zero.
					desconto = default(decimal);
				}
			}

			Itens.ItemSelecionado.DescontoDigitado = desconto;
			_obterItemCalculado(Itens.ItemSelecionado, AdicionarItemEditado);
		}

		/// <summary>
		/// Same parsing as AplicarDesconto. A percentage surcharge is the rounded result of
		/// Calculos.CalcularAcrescimo minus the item total.
		/// </summary>
		public void AplicarAcrescimo(string value)
		{
			if (!Itens.PossuiItemSelecionado)
			{
				return;
			}
			if (string.IsNullOrWhiteSpace(value))
			{
				LimparPropriedades();
				return;
			}

			decimal acrescimo;
			if (value.Contains("%"))
			{
				decimal acrescimoPercentual;
				decimal.TryParse(value.Replace("%", "").Replace("-", ""), out acrescimoPercentual);
				acrescimo = HelperDecimal.ArredondarParaDuasCasasDecimais(Calculos.CalcularAcrescimo(Itens.ItemSelecionado.Total, acrescimoPercentual)) - Itens.ItemSelecionado.Total;
			}
			else
			{
				acrescimo = HelperString.ToDecimal(value.Replace("-", ""), 2, 0);
			}

			if (acrescimo < 0)
			{
				LimparPropriedades();
				throw new Exception("Acréscimo inválido");
			}

			Itens.ItemSelecionado.OutrasDespesasDigitado = acrescimo;
			_obterItemCalculado(Itens.ItemSelecionado, AdicionarItemEditado);
		}

		/// <summary>
		/// Setting it appends the authorization to the selected item's list, unless it is null or
		/// an AutorizacaoDtoNull.
		/// </summary>
		public AutorizacaoDto Autorizacao
		{
			get { return GetProperty(() => Autorizacao); }
			set { SetProperty(() => Autorizacao, value, PreencherAutorizacoes); }
		}

		private void PreencherAutorizacoes()
		{
			var autorizacoesItemSelecionado = Itens.ItemSelecionado.Autorizacoes.ToListEmptyWhenNull();
			if (Autorizacao.IsNull() || Autorizacao.Is<AutorizacaoDtoNull>())
			{
				return;
			}

			autorizacoesItemSelecionado.Add(Autorizacao);
			Itens.ItemSelecionado.Autorizacoes = autorizacoesItemSelecionado;
		}

		/// <summary>
		/// Items with a special condition are refused. The product is searched again by id to
		/// refresh stock figures; the finally block clears the operation state on every exit from
		/// the try.
		/// </summary>
		public void AlterarQuantidade(decimal quantidade)
		{
			_quantidadeInformada = quantidade;
			if (Itens.ItemSelecionado.CondicaoEspecial.Is<CondicaoEspecialDtoNull>())
			{
				_pesquisarProdutoServico(Itens.ItemSelecionado.ProdutoServico.Id,
						(produtoServicoEmpresaDto) =>
						{
							_produtoServicoEmpresaDto = produtoServicoEmpresaDto;
						});
				try
				{
					// Passing true makes the stock checks ignore the selected item's current
					// quantity, so only the new total is compared.
					if (quantidade == 0 || !PodeAdicionarItem(true))
					{
						return;
					}

					// Grade or lot stock reopens the stock screen seeded with the item's current
					// stock, and AtualizarQuantidade runs after confirmation.
					if (!Itens.ItemSelecionado.Estoque.IsNormal)
					{
						var estoque = _produtoServicoEmpresaDto.ProdutoEmpresa.Estoque;
						if (estoque.IsNull())
						{
							return;
						}

						_tipoEstoque = new TipoEstoqueSaidaViewModel(Itens.ItemSelecionado.Estoque, estoque)
															.ObterTipoEstoque()
															.ViewModelBase;
						_tipoEstoque.ProjectedAsViewModel();
						_navegarEstoque(_tipoEstoque.EstoqueCommandParameter, AtualizarQuantidade);
					}
					else
					{
						if (quantidade <= 0)
						{
							return;
						}
						AtualizarQuantidade();
					}
				}
				finally
				{
					LimparPropriedades();
				}
			}
			else
			{
				DialogoFactory.MostrarDialogoConfirma("A quantidade desse item não pode ser alterada dessa forma pois o mesmo possui condição especial no cadastro");
			}
		}

		/// <summary>
		/// Works on a deep clone of the selected item, so the original stays unchanged until the
		/// recalculated item replaces it. Items with a discount limit cannot have their price
		/// changed.
		/// </summary>
		public void AtualizarPreco()
		{
			var itemAtualizado = Clone.ObjectGraph(Itens.ItemSelecionado);

			if (itemAtualizado.LimiteDesconto > 0)
			{
				DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida para item com limite de desconto");
				return;
			}

			decimal valorPreco = default(decimal);

			var resultado = DialogoFactory.MostrarDialogoEntradaDecimal(ref valorPreco, "Valor", "Informe o preço de venda unitário");

			if (resultado != MessageBoxResult.OK || valorPreco <= 0)
			{
				return;
			}


			// A manual price drops any typed or proportional discount or surcharge, and any real
			// price table, with a message for each.
			if (itemAtualizado.DescontoDigitado > 0
				|| itemAtualizado.DescontoProporcional > 0
				|| itemAtualizado.OutrasDespesasDigitado > 0
				|| itemAtualizado.OutrasDespesasProporcional > 0)
			{
				DialogoFactory.MostrarDialogoConfirma("Desconto/acréscimo do item será removido.");
				itemAtualizado.DescontoDigitado = 0;
				itemAtualizado.DescontoProporcional = 0;
				itemAtualizado.OutrasDespesasDigitado = 0;
				itemAtualizado.OutrasDespesasProporcional = 0;
			}
			if (itemAtualizado.TabelaPreco.IsExactlyObject<TabelaPrecoDto>())
			{
				DialogoFactory.MostrarDialogoConfirma("Tabela de preço do item será removida.");
				itemAtualizado.TabelaPreco = new TabelaPrecoDtoNull();
			}

			itemAtualizado.PrecoUnitarioInformado = valorPreco;
			_obterItemCalculado(itemAtualizado, AdicionarItemEditado);
		}

		/// <summary>
		/// Changing the quantity clears the item's discounts and surcharges; quantity and stock
		/// come from the stock view model when one exists.
		/// </summary>
		private void AtualizarQuantidade()
		{
			var itemAtualizado = Clone.ObjectGraph(Itens.ItemSelecionado);
			itemAtualizado.DescontoDigitado = 0;
			itemAtualizado.DescontoProporcional = 0;
			itemAtualizado.OutrasDespesasDigitado = 0;
			itemAtualizado.OutrasDespesasProporcional = 0;
			itemAtualizado.QuantidadeInformada = _tipoEstoque.IsNotNull() ? _tipoEstoque.Quantidade : _quantidadeInformada;
			itemAtualizado.Estoque = !_tipoEstoque.IsNotNull() ?
										new EstoqueDto
										{
											Id = Itens.ItemSelecionado.Estoque.Id,
											Quantidade = _quantidadeInformada
										} : _tipoEstoque.Dto;
			_obterItemCalculado(itemAtualizado, AdicionarItemEditado);
		}

		/// <summary>
		/// Replaces the selected item by its Numero in both Dto.Itens and the list, keeping its
		/// index and reselecting it.
		/// </summary>
		private void AdicionarItemEditado(ItemDto itemDto)
		{
			var indice = Itens.Indice(Itens.ItemSelecionado);
			itemDto.Numero = Itens.ItemSelecionado.Numero;
			AlterarItensDto(new List<ItemDto>(Itens.Itens.Where(x => x.Numero != itemDto.Numero)) { itemDto });
			Itens.Remover(Itens.Itens.FirstOrDefault(x => x.Numero == itemDto.Numero));
			Itens.Inserir(itemDto, indice);
			Itens.Posicionar(x => x.Numero == itemDto.Numero);
			LimparPropriedades();
			AtualizarTotais();
		}

		/// <summary>
		/// Loads the view from Dto with _calculando raised, so the Desconto and Acrescimo setters
		/// skip validation, then lowers the flag at the end.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
			_calculando = true;
			Desconto = Dto.Itens.Where(i => !i.Cancelado && i.OperacaoFiscal.CompoeTotalNota).Sum(x => x.DescontoProporcional);
			Frete = Dto.Itens.Where(i => !i.Cancelado && i.OperacaoFiscal.CompoeTotalNota).Sum(x => x.Frete);
			Seguro = Dto.Itens.Where(i => !i.Cancelado && i.OperacaoFiscal.CompoeTotalNota).Sum(x => x.Seguro);

			Itens = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ItemDto>();
			Itens.Adicionar(Dto.Itens);
			DescontoAplicado = Dto.TotalDescontoAplicado;
			Acrescimo = Dto.TotalOutrasDespesas;

			_condicaoEspecialService.RecarregarListaCondicoesEspeciais(Itens);
			AtualizarTotais();
			_calculando = false;
		}

		/// <summary>
		/// Only a MovimentacaoDto is updated. Freight and insurance are summed again from the
		/// non-cancelled items that add to the invoice total.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			if (dto as MovimentacaoDto == null) return;
			var movimentacaoDto = dto as MovimentacaoDto;
			movimentacaoDto.Itens = Dto.Itens;
			movimentacaoDto.TotalDescontoAplicado = Desconto;
			movimentacaoDto.TotalOutrasDespesas = Acrescimo;
			movimentacaoDto.TotalFrete = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.Frete);
			movimentacaoDto.TotalSeguro = Itens.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).Sum(x => x.Seguro);
		}

		public override void Dispose()
		{
			LimparPropriedades();
			base.Dispose();
		}

		#endregion Alterar itens

		protected virtual void OnAtualizouTotalEvent()
		{
			if (AtualizouTotalEvent != null)
			{
				AtualizouTotalEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Builds an item from a restaurant order and sends it straight to CriarItemMovimentacao,
		/// blocking on .Result. The waiter replaces the movement's salesperson unless it is a
		/// PessoaDtoNull.
		/// </summary>
		public void CriarItemRestaurante(ProdutoServicoEmpresaDto produtoEmpresa,
			decimal quantidade,
			decimal valorUnitario,
			PessoaDto garcom,
			IEnumerable<ComponenteDto> componentesRemovidos,
			string departamentoReferencia,
			string itemMesaContaReferencia,
			decimal frete)
		{
			var itemDto = new ItemDto
			{
				ProdutoServicoEmpresaReferencia = produtoEmpresa.Id,
				PrecoUnitarioInformado = valorUnitario,
				QuantidadeInformada = quantidade,
				Estoque = new EstoqueDto { Id = produtoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = quantidade },
				VendedorResponsavel = garcom.Is<PessoaDtoNull>() ? Dto.VendedorResponsavel : garcom,
				CalculadoPeloSistema = true,
				PessoaMovimentacao = Dto.Pessoa,
				EmpresaMovimentacao = Dto.Empresa,
				IndicadorOperacaoMovimentacao = Dto.IndicadorOperacao,
				IndicadorPresencaCompradorMovimentacao = Dto.IndicadorPresencaComprador,
				NaturezaOperacaoMovimentacao = Dto.NaturezaOperacao,
				TipoMovimentacao = Dto.Tipo,
				QuantidadeVendidaMovimentacao = Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoEmpresa.Id)).Sum(x => x.QuantidadeInformada),
				ComponentesRemovidos = componentesRemovidos,
				DepartamentoReferencia = departamentoReferencia,
				ItemMesaContaReferencia = itemMesaContaReferencia,
				Frete = frete
			};

			var itemAdicionar = DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(s => s.CriarItemMovimentacao(itemDto)).Result;
			// Numbered and added the same way as in AdicionarItem's callback.
			itemAdicionar.Numero = Dto.Itens.Count() + 1;
			AlterarItensDto(new List<ItemDto>(Dto.Itens) { itemAdicionar });
			Adicionar(itemAdicionar);
		}
	}
}
