/*
 * Drives a point-of-sale panel that adds prepaid credit to an open table or tab. The operator
 * types a number and PesquisarNumero loads its items and existing unused credits from the
 * restaurant service, then builds the pending total, a split calculator, a payment-type combo, a
 * value field and an Adicionar button. Adicionar either saves a cash credit directly or hands off
 * to another payment panel or to TEF, setting _isTransition so UnLoad keeps the typed number.
 * Those flows come back through the public Finalizar methods, which store their transaction DTO
 * and call SalvarMesaContaCredito. That method persists the credit, prints a receipt and reloads
 * the panel.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.EspeciesPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Terminal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelAdicionarMesaContaCreditoCliente : PainelInteracao<PainelAdicionarMesaContaCreditoCliente>, IItemMenuRibbon, ITitulo
	{
		#region Construtores
		/// <summary>
		/// Panel navigator, used to pass the value to the payment panels and to switch to them.
		/// </summary>
		private readonly Seletor<IPainel> _seletor;
		/// <summary>
		/// Holds the typed table/tab number and the search command bound to the number field.
		/// </summary>
		private readonly InteracaoComando<string> _interacaoNumero;
		private ItemInteracaoComboBox _especieCredito;
		private ItemInteracaoDecimal _valor;
		private ItemInteracaoInteiroValorMinimoFocusable _dividirValor;
		private ItemInteracaoTextBlock _total;
		private ItemInteracaoTextBlock _totalParte;
		/// <summary>
		/// Number of the table/tab being credited; parsed in PesquisarNumero and read when saving
		/// and printing.
		/// </summary>
		private long _numero;
		/// <summary>
		/// True while control is away at a payment panel or TEF, so UnLoad keeps the number and
		/// typed text for the return trip; SalvarMesaContaCredito resets it to false.
		/// </summary>
		private bool _isTransition;
		private ItemInteracaoTextBlock _creditoJaAdicionadoNaMesaConta;
		private ItemInteracaoListaMesaContaCredito _listaMesaContaCreditos;
        private ItemInteracaoButton _adicionar;
        private readonly IEmissorService _emissorService;
        /// <summary>
        /// Each payment field below is filled by its Finalizar method just before saving, and read
        /// only by the matching case in SalvarMesaContaCredito.
        /// </summary>
        private PagamentoTransacaoDto _pagamentoTransacaoTerminalPos;
        private InformacaoTransacaoCarteiraDigitalDto _pagamentoTransacaoCarteiraDigital;
        private InformacaoTransacaoCarteiraDigitalDto _pagamentoTransacaoCarteiraDigitalShipay;
        private RedePosDto _pagamentoTransacaoCartaoPos;
        private InformacaoTransacaoTefDto _pagamentoTransacaoCartao;
        private ITefService TefService;

        /// <summary>
        /// Leaves the services, selector and number interaction unset.
        /// </summary>
        public PainelAdicionarMesaContaCreditoCliente()
		{ }

		public PainelAdicionarMesaContaCreditoCliente(IWService service, IEmissorService emissorService, Seletor<IPainel> seletor, ITefService tefService)
			: base(seletor)
		{
            _emissorService = emissorService;
            _seletor = seletor;
			Service = service;
		    TefService = tefService;
			// The search command can run only when the number text is not blank.
			_interacaoNumero = InteracaoComando<string>
				.Criar()
				.ComComando(new AsyncCommand(PesquisarNumero, PodePesquisarPorNumero))
				.Build();
			ItemInteracaoInteiroComandoFocusable numero = ItemInteracaoBase<ItemInteracaoInteiroComandoFocusable, InteracaoComando<string>>
				.Criar()
				.ComDescricao("Número")
				.ComValor(_interacaoNumero)
				.ComGlyphKind(DevExpress.Xpf.Editors.GlyphKind.Search)
				.Build();
			// Inserted at index 0 so the number field stays first; the fields added by
			// PesquisarNumero follow it, and Limpar does not remove this one.
			Campos.Insert(0, numero);

			// F5 and the Adicionar button share this command, which is enabled only by
			// PodeAdicionar.
			F5Command = new AsyncCommand(Adicionar, PodeAdicionar);
		}
		#endregion

		#region Métodos
		/// <summary>
		/// Picks the flow from the lower-cased description of the selected payment type. These
		/// strings must match the descriptions built in PesquisarNumero: renaming one there makes
		/// its branch here never run. Matching uses exact equality, so "cartão" does not catch
		/// "cartão pos".
		/// </summary>
		private async Task Adicionar()
		{
			try
			{
				if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("terminal pos") ?? false)
				{
					_isTransition = true;
					_seletor.Get<PainelBuscaMeioPagamentoTerminalPos>().SetarValor(_valor.Valor);
					_seletor.Get<PainelBuscaMeioPagamentoTerminalPos>().SetarMesaContaCreditoCliente(true);
					_seletor.Selecionar<PainelBuscaMeioPagamentoTerminalPos>();
					return;
				}

				if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("carteira digital") ?? false)
				{
					_isTransition = true;
					_seletor.Get<PainelBuscaCarteiraDigital>().SetarValor(_valor.Valor);
					_seletor.Get<PainelBuscaCarteiraDigital>().SetarMesaContaCreditoCliente(true);
					_seletor.Selecionar<PainelBuscaCarteiraDigital>();
					return;
				}

                if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("cartão pos") ?? false)
                {
                    _isTransition = true;
                    Seletor.Get<PainelBuscaAdministradoraCartao>().SetarValor(_valor.Valor);
                    Seletor.Get<PainelBuscaAdministradoraCartao>().SetarMesaContaCreditoCliente(true);
                    Seletor.Selecionar<PainelBuscaAdministradoraCartao>();
                    return;
                }
                if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("carteira digital - shipay") ?? false)
                {
                    _isTransition = true;
                    Seletor.Get<PainelBuscaCarteiraDigitalShipay>().SetarPessoaEValor(ObterClienteConsumidor(), _valor.Valor);
                    Seletor.Get<PainelBuscaCarteiraDigitalShipay>().SetarMesaContaCreditoCliente(true);
                    Seletor.Selecionar<PainelBuscaCarteiraDigitalShipay>();
                    return;
                }
                if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("cartão") ?? false)
                {
                    _isTransition = true;
                    TefService.Crt(_valor.Valor, _valor.Valor);
                    return;
                }

                // Cash is the only type that saves immediately, without leaving the panel.
                if (_especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao.ToLower().Equals("dinheiro") ?? false)
				{
					await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.Dinheiro);
				}
			}
			catch (Exception e)
			{
				// Any exception from the branches, including the cash save, is shown to the user
				// instead of escaping the command.
				HelperException.ShowLastException(e);
			}
		}

		/// <summary>
		/// Persists one credit for the current number and value. The payment code selects which
		/// stored transaction DTO is attached.
		/// </summary>
		private async Task SalvarMesaContaCredito(int especieRecebimento)
        {
	        var mesaContaCredito = new MesaContaCreditoDto
	        {
		        DataHora = DateTime.Now,
		        NumeroMesaConta = _numero,
		        Valor = _valor.Valor,
	        };

            // Back on this panel, so a later UnLoad clears the number normally.
            _isTransition = false;

            // Every case sets the same species code; all but cash also attach the transaction the
            // matching Finalizar method stored. A code with no case is sent with no species.
            switch (especieRecebimento)
            {
                case (int)EspecieRecebimentoEnum.Dinheiro:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    break;
                case (int)EspecieRecebimentoEnum.CartaoPos:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    mesaContaCredito.PagamentoTransacaoCartaoPos = _pagamentoTransacaoCartaoPos;
                    break;
                case (int)EspecieRecebimentoEnum.CarteiraDigital:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    mesaContaCredito.PagamentoTransacaoCarteiraDigital = _pagamentoTransacaoCarteiraDigital;
                    break;
                case (int)EspecieRecebimentoEnum.CarteiraDigitalShipay:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay = _pagamentoTransacaoCarteiraDigitalShipay;
                    break;
                case (int)EspecieRecebimentoEnum.TerminalPos:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    mesaContaCredito.PagamentoTransacaoTerminalPos = _pagamentoTransacaoTerminalPos;
                    break;
                case (int)EspecieRecebimentoEnum.Cartao:
                    mesaContaCredito.EspecieRecebimento = new EspecieRecebimentoDto
                    {
                        Codigo = especieRecebimento
                    };
                    mesaContaCredito.PagamentoTransacaoCartao = _pagamentoTransacaoCartao;
                    break;
            }
            // The save runs on the service channel; the result is handled on the main thread
            // because it touches the panel's fields.
            await Service.Canal<IRestauranteModuleService, Task>(x => x.SalvarMesaContaCredito(mesaContaCredito))
		        .ContinueWith(task => ThreadPrincipal.Executar(async () =>
		        {
		            if (task.IsFaulted)
		                HelperException.ShowLastException(task.Exception);
		            else
		            {
		                // The two wallet types skip this receipt because their Finalizar methods
		                // have already printed a transaction report.
		                if (especieRecebimento != (int) EspecieRecebimentoEnum.CarteiraDigital &&
		                    especieRecebimento != (int) EspecieRecebimentoEnum.CarteiraDigitalShipay)
		                    _emissorService.ImprimirRelatorioGerencialMesaContaCredito(
		                        RetornarInformacoesRelatorioGerencialMesaContaCredito());
		                // Rebuilds the panel so the new credit shows in the list and the pending
		                // total is reduced.
		                await PesquisarNumero();
		            }
		        }));
        }

        /// <summary>
        /// Lines of the non-fiscal receipt printed after a save. They show the number, the value in
        /// currency format with two decimals, and the selected payment type's description.
        /// </summary>
        private IEnumerable<string> RetornarInformacoesRelatorioGerencialMesaContaCredito()
        {
            IEnumerable<string> relatorioGerencial = new List<string>()
            {
                "COMPROVANTE DE CREDITO ADICIONADO",
                string.Format("{0}: {1}", DadosSistema.TipoRestaurante, _numero),
                string.Format("Valor: {0:C2}", _valor.Valor),
                string.Format("Especie: {0}", _especieCredito.Valor.ItemSelecionado.To<ItemInteracaoComboBox>()?.Descricao),
                "---------------------------------------",
                "---------------------------------------",
                "   E VEDADA A AUTENTICACAO DESTE DOCUMENTO   ",
                "            NAO E DOCUMENTO FISCAL           "
            };

            return relatorioGerencial;
        }

        /// <summary>
        /// The value must be above zero and strictly below the pending total. For example, with
        /// 50.00 pending, 49.99 is allowed but 50.00 is not. While the fields are not built yet,
        /// the null-conditional checks leave the command disabled.
        /// </summary>
        private bool PodeAdicionar()
		{
			return _valor?.Valor > default(decimal) && _valor?.Valor < (_total?.Valor.ToDecimal(2) ?? default(decimal));
		}

		private bool PodePesquisarPorNumero()
		{
			return !string.IsNullOrWhiteSpace(_interacaoNumero.Dado);
		}

		private async Task PesquisarNumero()
		{
			Limpar();

			// A parsed value of zero leaves the previous _numero in place, so a reload after a
			// save or removal still targets the same number.
			if (_interacaoNumero.Dado.ApenasNumeros().ToLong() != default)
				_numero = _interacaoNumero.Dado.ApenasNumeros().ToLong();

			// Loads the items of the table/tab. If there are none, the user is told it is closed
			// and the number is reset, so no fields are built.
			await Service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(x => x.ObterItensMesaConta(_numero))
				.ContinueWith(task =>
				{
					ThreadPrincipal.Executar(() =>
					{
						if (task.IsFaulted)
							HelperException.ShowLastException(task.Exception);
						else
						{
							if (!task.Result.Any())
							{
								DialogoFactory.MostrarDialogoConfirma($"{DadosSistema.TipoRestaurante} {_numero} fechada!");
								_numero = default;
								return;
							}

							// The pending total counts only non-cancelled items. For example,
							// items of 30.00 and 20.00 plus a cancelled 10.00 give 50.00.
							_total = ItemInteracaoBase<ItemInteracaoTextBlock, string>
								.Criar()
								.ComDescricao("TOTAL PENDENTE:")
								.ComValor(task.Result.Where(x => !x.Cancelado).Sum(x => x.Total).FormatarCampoValor())
								.Build();
							Campos.Add(_total);

							// The part count starts at 1 with a minimum of 1; CalcularDivisao
							// divides by it.
							_dividirValor = ItemInteracaoBase<ItemInteracaoInteiroValorMinimoFocusable, int>
								.Criar()
								.ComValorMinimo(1)
								.ComDescricao("Dividir total pendente em quantas partes")
								.ComValor(1)
								.Build();
							// Each change to the part count recalculates the per-part amount.
							_dividirValor.WhenPropertyChanged.Select(v => _total.Valor).Subscribe(x => CalcularDivisao());
							Campos.Add(_dividirValor);

							_totalParte = ItemInteracaoBase<ItemInteracaoTextBlock, string>
								.Criar()
								.ComDescricao("Total para cada parte:")
								.Build();
							// Computed once before display so the per-part field starts filled,
							// showing the full total when there is one part.
							CalcularDivisao();
							Campos.Add(_totalParte);

							// The inner lists stay empty; each option is a description-only entry
							// that Adicionar matches by text.
							var dinheiro = new Lista<IItemInteracao>();
							var itemInteracaoDinheiro = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
								.Criar()
								.ComDescricao("Dinheiro")
								.ComValor(dinheiro)
								.Build();

                            var cartaoPos = new Lista<IItemInteracao>();
                            var itemInteracaoCartaoPos = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                                .Criar()
                                .ComDescricao("Cartão POS")
                                .ComValor(cartaoPos)
                                .Build();

                            var terminalPos = new Lista<IItemInteracao>();
                            var itemInteracaoTerminalPos = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                                .Criar()
                                .ComDescricao("Terminal POS")
                                .ComValor(terminalPos)
                                .Build();


                            var carteiraDigital = new Lista<IItemInteracao>();
                            var itemInteracaoCarteiraDigital = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                                .Criar()
                                .ComDescricao("Carteira Digital")
                                .ComValor(carteiraDigital)
                                .Build();

                            var carteiraDigitalShipay = new Lista<IItemInteracao>();
                            var itemInteracaoCarteiraDigitalShipay = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                                .Criar()
                                .ComDescricao("Carteira Digital - SHIPAY")
                                .ComValor(carteiraDigitalShipay)
                                .Build();

                            var cartao = new Lista<IItemInteracao>();
                            var itemInteracaoCartao = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                                .Criar()
                                .ComDescricao("Cartão")
                                .ComValor(cartao)
                                .Build();

                            // Cash is always offered first.
                            var listaEspecieCredito = new Lista<IItemInteracao>();
							listaEspecieCredito.Adicionar(itemInteracaoDinheiro);
                            var configuracao = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef;
                            // Card via TEF is offered when GP is configured, or whenever the type
                            // is Venacle, Elgin or Plan. For those three types TefConfigurado is
                            // not checked, because of how the && and || group.
                            if ((configuracao.TefConfigurado && configuracao.Tipo == TipoTef.Gp) || configuracao.Tipo == TipoTef.Venacle || configuracao.Tipo == TipoTef.Elgin || configuracao.Tipo == TipoTef.Plan)
                            {
                                listaEspecieCredito.Adicionar(itemInteracaoCartao);
                            }
                            // Card POS, terminal POS and digital wallet are always offered; the
                            // Shipay wallet only when Shipay is configured.
                            listaEspecieCredito.Adicionar(itemInteracaoCartaoPos, itemInteracaoTerminalPos, itemInteracaoCarteiraDigital);
                            if (DadosSistema.ShipayConfigurado)
                            {
                                listaEspecieCredito.Adicionar(itemInteracaoCarteiraDigitalShipay);
                            }
                            _especieCredito = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
								.Criar()
								.ComDescricao("Espécie")
								.ComValor(listaEspecieCredito)
								.Build();
							Campos.Add(_especieCredito);

							_valor = ItemInteracaoBase<ItemInteracaoDecimal, decimal>
								.Criar()
								.ComDescricao("Valor")
								.Build();
							Campos.Add(_valor);

							// Visual button for the same F5Command; the Tag carries the shortcut
							// text.
							_adicionar = ItemInteracaoBase<ItemInteracaoButton, Button>
								.Criar()
								.ComValor(new Button
								{
									Content = "Adicionar",
									Tag = "F5",
									HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
									Command = F5Command
								})
								.Build();

							Campos.Add(_adicionar);
						}
					});
				});

			// Runs after the item lookup, which builds the _total and _dividirValor fields that
			// the credit step reduces and recalculates.
			await ObterCreditosMesaConta();
		}

		/// <summary>
		/// Callback for a completed terminal POS payment. It stores the transaction so the
		/// TerminalPos case can attach it, then saves.
		/// </summary>
		public async void FinalizarPagamentoTerminalPos(PagamentoTransacaoDto pagamentoTransacao)
		{
			_pagamentoTransacaoTerminalPos = pagamentoTransacao;
            await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.TerminalPos);
		}

		/// <summary>
		/// Converts a completed digital wallet transaction to a DTO, with null text fields turned
		/// into empty strings. It then queues and prints the transaction report before saving.
		/// </summary>
		public async void FinalizarPagamentoCarteiraDigital(InformacaoTransacaoCarteiraDigital pagamentoTransacao)
        {
            _pagamentoTransacaoCarteiraDigital = new InformacaoTransacaoCarteiraDigitalDto
            {
                Pessoa = pagamentoTransacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Nsu = pagamentoTransacao.Nsu.ToStringEmptyWhenNull(),
                Rede = pagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                Valor = pagamentoTransacao.Valor,
                Impresso = pagamentoTransacao.Impresso.ToListEmptyWhenNull(),
                CodigoAutorizacaoTransacao = pagamentoTransacao.CodigoAutorizacao.ToStringEmptyWhenNull(),
                Taxa = pagamentoTransacao.Taxa.ProjectedAsDto(),
                Tipo = pagamentoTransacao.Tipo.ToStringEmptyWhenNull(),
                EndToEndId = pagamentoTransacao.EndToEndId.ToStringEmptyWhenNull(),
                PspPagador = pagamentoTransacao.PspPagador.ToStringEmptyWhenNull(),
            };
            // The report is built from the transaction; the last argument tells whether the
            // emitter is an ECF service.
            _emissorService.AdicionarRelatorioGerencialInformacoesTransacao(
                    RelatoriosEmissor.RetornarRelatorioGerencialInformacoesTransacao(pagamentoTransacao, false,
                        _emissorService.Is<IEcfService>()));
            _emissorService.ImprimirRelatorioGerencialInformacoesTransacao();
            await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.CarteiraDigital);
        }

        /// <summary>
        /// Same as the digital wallet callback, but stores the Shipay DTO, passes true to the
        /// report builder and saves under the Shipay code.
        /// </summary>
        public async void FinalizarPagamentoCarteiraDigitalShipay(InformacaoTransacaoCarteiraDigital pagamentoTransacao)
        {
            _pagamentoTransacaoCarteiraDigitalShipay = new InformacaoTransacaoCarteiraDigitalDto
            {
                Pessoa = pagamentoTransacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Nsu = pagamentoTransacao.Nsu.ToStringEmptyWhenNull(),
                Rede = pagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                Valor = pagamentoTransacao.Valor,
                Impresso = pagamentoTransacao.Impresso.ToListEmptyWhenNull(),
                CodigoAutorizacaoTransacao = pagamentoTransacao.CodigoAutorizacao.ToStringEmptyWhenNull(),
                Taxa = pagamentoTransacao.Taxa.ProjectedAsDto(),
                Tipo = pagamentoTransacao.Tipo.ToStringEmptyWhenNull(),
                EndToEndId = pagamentoTransacao.EndToEndId.ToStringEmptyWhenNull(),
                PspPagador = pagamentoTransacao.PspPagador.ToStringEmptyWhenNull(),
            };
            _emissorService.AdicionarRelatorioGerencialInformacoesTransacao(
                RelatoriosEmissor.RetornarRelatorioGerencialInformacoesTransacao(pagamentoTransacao, true,
                    _emissorService.Is<IEcfService>()));
            _emissorService.ImprimirRelatorioGerencialInformacoesTransacao();
            await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.CarteiraDigitalShipay);
        }

        /// <summary>
        /// Callback for a completed card POS payment. The person is fetched again from the person
        /// service by the id of the full local person.
        /// </summary>
        public async void FinalizarPagamentoCartaoPos(RedePosLocal pagamentoTransacao)
        {
            Pessoa pessoa = pagamentoTransacao.ObterPessoaCompleta();
            _pagamentoTransacaoCartaoPos = new RedePosDto
            {
                Pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoa.Id.ToString())),
                Descricao = pagamentoTransacao.Descricao,
                OperacaoRedePos = pagamentoTransacao.Debito ? (int)OperacoesRedePosEnum.Debito : (int)OperacoesRedePosEnum.Credito,
                Valor = _valor.Valor,
                CodigoAutorizacao = pagamentoTransacao.CodigoAutorizacao.ToStringEmptyWhenNull(),
                CodigoPagamentoNsu = pagamentoTransacao.CodigoPagamentoNsu.ToStringEmptyWhenNull(),
                Taxa = pagamentoTransacao.Taxa.ProjectedAsDto()
            };
            await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.CartaoPos);
        }

        /// <summary>
        /// Callback for a completed TEF card transaction. The amount recorded is the entered value,
        /// and the TEF service prints before the credit is saved.
        /// </summary>
        public async void FinalizarPagamentoCartao(InformacaoTransacaoTef pagamentoTransacao)
        {
            _pagamentoTransacaoCartao = new InformacaoTransacaoTefDto
            {
                Pessoa = pagamentoTransacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Nsu = pagamentoTransacao.Nsu.ToStringEmptyWhenNull(),
                Rede = pagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                Valor = _valor.Valor,
                Impresso = pagamentoTransacao.Impresso.ToListEmptyWhenNull(),
                CodigoAutorizacaoTransacao = pagamentoTransacao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                Taxa = pagamentoTransacao.Taxa.ProjectedAsDto(),
                Debito = pagamentoTransacao.Debito,
                NomeAdministradora = pagamentoTransacao.NomeAdministradora.ToStringEmptyWhenNull(),
                NumeroParcelas = pagamentoTransacao.NumeroParcelas,
                NumeroCartao = pagamentoTransacao.NumeroCartao.ToStringEmptyWhenNull(),
                NomeCliente = pagamentoTransacao.NomeCliente.ToStringEmptyWhenNull()
            };
            TefService.Imprimir();
            await SalvarMesaContaCredito((int)EspecieRecebimentoEnum.Cartao);
        }

        /// <summary>
        /// Builds the consumer handed to the Shipay panel in Adicionar.
        /// </summary>
        public Otus.Modulo.PontoDeVendas.Aggregates.ConsumidorLocal ObterClienteConsumidor()
        {
            var cliente = Consumidor.Criar();
            return ConsumidorLocal.Criar().ComPessoa(cliente);
        }

        /// <summary>
        /// Loads the unused credits already recorded for the number. Without any it returns,
        /// leaving the pending total as the item sum.
        /// </summary>
        private async Task ObterCreditosMesaConta()
		{
			await Service.Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaCreditoDto>>>(x => x.ObterMesaContaCreditoNaoUtilizado(new List<long> { _numero }, false))
				.ContinueWith(task =>
				{
					ThreadPrincipal.Executar(() =>
					{
						if (task.IsFaulted)
							HelperException.ShowLastException(task.Exception);
						else
						{
							if (!task.Result.Any()) return;
							_listaMesaContaCreditos = ItemInteracaoBase<ItemInteracaoListaMesaContaCredito, Lista<ItemMesaContaCredito>>
								.Criar()
								.ComValor(new Lista<ItemMesaContaCredito>())
								.Build();

							// Each row gets RemoverItemLista as its remove action and keeps the
							// credit id as its reference.
							_listaMesaContaCreditos.Valor.Adicionar(task.Result.Select(mesaContaCredito =>
								new ItemMesaContaCredito(mesaContaCredito.EspecieRecebimento.Descricao, mesaContaCredito.Valor, mesaContaCredito.Id, RemoverItemLista)));
							Campos.Add(_listaMesaContaCreditos);

							// Clears any earlier credit summary before it is replaced.
							_creditoJaAdicionadoNaMesaConta?.Limpar();
							_creditoJaAdicionadoNaMesaConta = ItemInteracaoBase<ItemInteracaoTextBlock, string>
								.Criar()
								.ComDescricao(string.Format("Crédito já adicionado na {0}:", DadosSistema.TipoRestaurante))
								.ComValor(task.Result.Sum(x => x.Valor).FormatarCampoValor())
								.Build();

							// Existing credits reduce the pending total. For example, 50.00 in
							// items with 20.00 in credits leaves 30.00, which also lowers the
							// ceiling in PodeAdicionar.
							if (_creditoJaAdicionadoNaMesaConta.Valor.ToDecimal(2) > default(decimal))
							{
								var totalPendente = _total.Valor.ToDecimal(2);
								_total.ComValor((totalPendente - _creditoJaAdicionadoNaMesaConta.Valor.ToDecimal(2)).FormatarCampoValor());
							}

							// The per-part amount follows the reduced total. With 30.00 pending
							// and 2 parts it shows 15.00.
							CalcularDivisao();

							Campos.Add(_creditoJaAdicionadoNaMesaConta);
						}
					});
				});
		}

		/// <summary>
		/// Per-part amount is the pending total divided by the part count, re-formatted as a value.
		/// </summary>
		protected void CalcularDivisao()
		{
			_totalParte.ComValor(((_total.Valor.ToDecimal(2) / _dividirValor.Valor.ToInt())).FormatarCampoValor());
		}

		/// <summary>
		/// Remove action for a credit row. It deletes the credit by its reference, then clears and
		/// reloads the panel. An argument that is not an ItemMesaContaCredito is ignored.
		/// </summary>
		protected async void RemoverItemLista(object obj)
		{
			var item = obj as ItemMesaContaCredito;

			if (!item.IsNotNull())
				return;

			// This remove call is not awaited.
			Service.Canal<IRestauranteModuleService>(x =>
			{
				x.RemoverMesaContaCredito(item.Referencia);
			});

			Limpar();

			await PesquisarNumero();
		}
		#endregion

		#region Propriedades
		public IWService Service { get; set; }
		public ICommand F5Command { get; set; }
		#endregion

		#region Implementacao métodos iniciais
		public override void Load()
		{

		}

		/// <summary>
		/// When leaving for a payment panel (_isTransition true), the number and typed text survive
		/// so the panel can reload on return. Otherwise they are reset. The built fields are
		/// removed either way.
		/// </summary>
		public override void UnLoad()
		{
			if (!_isTransition)
			{
				_interacaoNumero.Limpar(() => string.Empty);
				_numero = default;
			}
			Limpar();
		}

		/// <summary>
		/// Removes every field built by PesquisarNumero and ObterCreditosMesaConta. RemoveIfExists
		/// tolerates fields that were never created or are already gone.
		/// </summary>
		protected override void Limpar()
		{
			Campos.RemoveIfExists(_especieCredito);
			Campos.RemoveIfExists(_valor);
			Campos.RemoveIfExists(_dividirValor);
			Campos.RemoveIfExists(_total);
			Campos.RemoveIfExists(_totalParte);
			Campos.RemoveIfExists(_creditoJaAdicionadoNaMesaConta);
			Campos.RemoveIfExists(_listaMesaContaCreditos);
            Campos.RemoveIfExists(_adicionar);

			base.Limpar();
		}

		public override bool PodeVoltar() => true;

		public override void Dispose()
		{

		}

		/// <summary>
		/// F2 returns through all panels opened from the selector.
		/// </summary>
		protected override void F2Method()
		{
			_seletor.VoltarTudo();
		}
		#endregion

		#region Titulo
		/// <summary>
		/// Title and ribbon tooltip name the configured restaurant type, so the text follows
		/// DadosSistema.TipoRestaurante.
		/// </summary>
		public override string Titulo => string.Format("Adicionar crédito na {0}", DadosSistema.TipoRestaurante);
		#endregion

		#region ItemMenuRibbon
		/// <summary>
		/// Ribbon shortcut Ctrl+E opens this panel.
		/// </summary>
		public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.E, ModifierKeys.Control);
		public string ToolTip => Titulo;
		#endregion
	}
}
