/*
 * Models one instalment of a payment or receipt: its order, due date, amount, chosen payment
 * species and account, which ObterDto turns into a PagamentoDto. The constructor builds the
 * species selector from a cheque factory, the card, gift-voucher and digital-wallet data of the
 * given species, and a reordered species list. It then listens for selection changes on species
 * and accounts and reports them through ParcelaPosicionadaEvent. Every property change is passed
 * on to a callback from the owner, and Dispose undoes these subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels.Pagamento
{
	public class Parcela : ViewModelValidationBase
	{
		#region Eventos

		/// <summary>
		/// Raised when the selected account changes, and when the selected species changes to one
		/// whose Codigo is not 4, 2 or 7.
		/// </summary>
		public event EventHandler ParcelaPosicionadaEvent;

		#endregion

		private PessoaDto _pessoaDto;
		private readonly bool _saida;
		private readonly DateTime _dataHoraEmissao;
		private readonly Action _validarLimiteCredito;
		/// <summary>
		/// Owner callback that receives every PropertyChanged of this instalment.
		/// </summary>
		private readonly Action<object, PropertyChangedEventArgs> _parcelasOnPropertyChanged;

		#region Propriedades

		public int Ordem
		{
			get => GetProperty(() => Ordem);
			set => SetProperty(() => Ordem, value);
		}

		public DateTime Vencimento
		{
			get => GetProperty(() => Vencimento);
			// The setter hands _validarLimiteCredito to SetProperty, as Valor does; Ordem,
			// Especies and Contas do not.
			set => SetProperty(() => Vencimento, value, _validarLimiteCredito);
		}

		[NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor da parcela' deve ser maior que zero.")]
		public decimal Valor
		{
			get => GetProperty(() => Valor);
			set { SetProperty(() => Valor, value, _validarLimiteCredito); }
		}

		public EspeciePagamentoViewModel Especies
		{
			get => GetProperty(() => Especies);
			set => SetProperty(() => Especies, value);
		}

		public Lista<ContaDto> Contas
		{
			get => GetProperty(() => Contas);
			set => SetProperty(() => Contas, value);
		}

		/// <summary>
		/// True only when the due date falls on today's local date, whatever the time of day.
		/// </summary>
		public bool IsAvista => Vencimento.Date == DateTime.Now.Date;

		public string Descricao { get; set; }

		public decimal TaxaJuros { get; set; }

		public long Referencia { get; set; }

		#endregion

		public Parcela(PessoaDto pessoaDto, IEnumerable<EspeciePagamentoDto> especies,
							IEnumerable<ContaDto> contas, bool saida, DateTime dataHoraEmissao, Action validarLimiteCredito,
							EspeciePagamentoDto especiePagamentoDto, Action<object, PropertyChangedEventArgs> parcelasOnPropertyChanged)
		{
			#region Atribuições

			_pessoaDto = pessoaDto;
			_saida = saida;
			_dataHoraEmissao = dataHoraEmissao;
			_validarLimiteCredito = validarLimiteCredito;
			_parcelasOnPropertyChanged = parcelasOnPropertyChanged;
			
			// Especies is assigned before any handler is attached, so building it is not forwarded
			// to _parcelasOnPropertyChanged.
			this.Especies = EspeciePagamentoViewModel.Criar()
				.ComObterCheque(ObterCheque)
				.ComObterCartao(especiePagamentoDto.To<EspeciePagamentoCartaoDto>())
				.ComObterValePresente(especiePagamentoDto.To<EspeciePagamentoValePresenteDto>())
				.ComObterCarteiraDigital(especiePagamentoDto.To<EspeciePagamentoCarteiraDigitalDto>())
				.ComSelecionado(especiePagamentoDto)
				.ComEspecies(OrdenarEspecies(especies))
				.ComSetouValePresenteAction(SetouValePresente)
				.Build();

			// With no species passed in, the selector is positioned on the one whose Descricao
			// matches the configured default. This happens before the handler below is attached,
			// so it raises no ParcelaPosicionadaEvent.
			if (especiePagamentoDto == null && !string.IsNullOrEmpty(ConfiguracaoDto.Saida.EspeciePagamentoPadraoCte.Valor))
			{
				Especies.Posicionar(x => x.Descricao.Equals(ConfiguracaoDto.Saida.EspeciePagamentoPadraoCte.Valor));
			}
			
			Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;

			// Accounts are loaded before subscribing, so filling the list does not count as a user
			// selection.
			Contas = new Lista<ContaDto>();
			Contas.Adicionar(contas);
			Contas.AlterouItemSelecionadoEvent += ContasOnAlterouItemSelecionadoEvent;

			// Subscribed last, so only changes made after construction reach the owner callback.
			PropertyChanged += OnPropertyChanged;

			#endregion
		}

		private IEnumerable<EspeciePagamentoDto> OrdenarEspecies(IEnumerable<EspeciePagamentoDto> especies)
		{
			// Sorting by code first keeps entries with the same code in code order inside each
			// group below.
			var lista = especies.OrderBy(x => x.EspecieRecebimento.Codigo).ToListEmptyWhenNull();
			//[1] - Dinheiro
			var listaDinheiro = lista.Where(x => x.EspecieRecebimento.Codigo == 1).ToList();
			//[2] - Cheque
			var listaCheque = lista.Where(x => x.EspecieRecebimento.Codigo == 2).ToList();
			//[3] - Cartão de Crédito
			var listaCartaoDeCredito = lista.Where(x => x.EspecieRecebimento.Codigo == 3).ToList();
			//[4] - Cartão de Débito
			var listaCartaoDeDebito = lista.Where(x => x.EspecieRecebimento.Codigo == 4).ToList();
			//[6] - Depósito Bancário
			var listaDepositoBancario = lista.Where(x => x.EspecieRecebimento.Codigo == 6).ToList();
			//[8] - Fatura a Prazo
			var listaFaturaPrazo = lista.Where(x => x.EspecieRecebimento.Codigo == 8).ToList();
			//[12] - Vale Presente
			var listaValePresente = lista.Where(x => x.EspecieRecebimento.Codigo == 12).ToList();
			//[11] - Cártão Crédito Digital
			var listaCartaoCreditoDigital = lista.Where(x => x.EspecieRecebimento.Codigo == 11).ToList();
			//[9] - TED
			var listaTed = lista.Where(x => x.EspecieRecebimento.Codigo == 9).ToList();
			//[20] - Pix
			var listaPix = lista.Where(x => x.EspecieRecebimento.Codigo == 20).ToList();
			//[21] - BaixaDinamica
			var listaBaixaDinamica = lista.Where(x => x.EspecieRecebimento.Codigo == 21).ToList();
			//União das espécies.
			return listaDinheiro.Concat(listaDepositoBancario).Concat(listaFaturaPrazo).Concat(listaCartaoDeDebito).Concat(listaValePresente).Concat(listaCartaoCreditoDigital).Concat(listaTed).Concat(listaCheque).Concat(listaCartaoDeCredito).Concat(listaPix).Concat(listaBaixaDinamica);
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			_parcelasOnPropertyChanged(sender, propertyChangedEventArgs);
		}

		/// <summary>
		/// Given to the species selector as the factory for a new cheque, built from the current
		/// person, amount, due date and selected account.
		/// </summary>
		private ChequeDto ObterCheque()
		{
			// Calling it later picks up the Valor, Vencimento, account and person current at that
			// moment. PreDatado example: issued on the 10th and due on the 10th gives
			// DateTime.MinValue; due on the 20th gives the due date itself.
			var chequeDto = new ChequeDto
			{
				IsChequeEmitido = !_saida,
				NomeEmissor = _pessoaDto.Nome,
				DocumentoEmissor = _pessoaDto.CpfCnpjFormatado,
				Valor = Valor,
				Emissao = _dataHoraEmissao,
				PreDatado = _dataHoraEmissao.Date != this.Vencimento.Date ? this.Vencimento : DateTime.MinValue
			};
			
			var chequeDtoReferencia = chequeDto;
			
			var contaDto = Contas.ItemSelecionado;
			
			// Bank data is copied only when an account is selected and its agency is not
			// AgenciaDtoNull; otherwise Banco, Agencia and Conta stay unset.
			if (contaDto.IsNotNull() && contaDto.Agencia.IsNot<AgenciaDtoNull>())
			{
				chequeDtoReferencia.Banco = contaDto.Agencia.Banco;
				// Number and digit are joined with a hyphen, e.g. "1234" and "5" become "1234-5".
				chequeDtoReferencia.Agencia = string.Join("-", contaDto.Agencia.NumeroAgencia, contaDto.Agencia.DigitoAgencia);
				chequeDtoReferencia.Conta = string.Join("-", contaDto.Agencia.NumeroConta, contaDto.Agencia.DigitoConta);
			}

			return chequeDtoReferencia;
		}

		private void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
		{
			// Any exception from the check or from listeners of ParcelaPosicionadaEvent is shown
			// through HelperException rather than thrown into the selector.
			try
			{
				if (especiePagamentoDto.Codigo == 4 || especiePagamentoDto.Codigo == 2 || especiePagamentoDto.Codigo == 7)
					return;

				OnParcelaPosicionadaEvent();
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		private void ContasOnAlterouItemSelecionadoEvent(object sender, ContaDto contaDto)
		{
			OnParcelaPosicionadaEvent();
		}

		protected virtual void OnParcelaPosicionadaEvent()
		{
			ParcelaPosicionadaEvent?.Invoke(this, EventArgs.Empty);
		}

		public override void Dispose()
		{
			// Detaches every handler attached in the constructor before disposing the selector, so
			// a disposed instalment no longer raises events or forwards changes.
			PropertyChanged -= OnPropertyChanged;
			this.Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
			this.Contas.AlterouItemSelecionadoEvent -= ContasOnAlterouItemSelecionadoEvent;
			
			this.Especies.Dispose();
			
			base.Dispose();
		}

		public PagamentoRecebimentoDto ObterDto(PlanoContaDto planoConta, CentroCustoDto centroCusto)
		{
			// AVista repeats the IsAvista test, comparing the due date with DateTime.Today.
			var item = new PagamentoDto
			{
				Conta = this.Contas.ItemSelecionado,
				EspeciePagamento = this.Especies.ObterDto(this._pessoaDto),
				Ordem = this.Ordem,
				Valor = this.Valor,
				DataVencimento = this.Vencimento,
				Descricao = this.Descricao,
				PlanoConta = planoConta,
				CentroCusto = centroCusto,
				AVista = this.Vencimento.Date.Equals(DateTime.Today)
			};

			// Receipt-only fields: the interest rate and reference are copied, then card or
			// digital-wallet details are filled from whichever species DTO the payment carries.
			item.ToDo<RecebimentoDto>(x =>
			{
				x.PercentualJuro = this.TaxaJuros;
				x.Referencia = Referencia;
				item.EspeciePagamento.ToDo<EspeciePagamentoCartaoDto>(cartao =>
				{
					// This overwrites the Descricao taken from the instalment with the
					// authorization code text.
					x.Descricao = string.Format("Código autorização: {0}", cartao.Cartao.CodigoAutorizacaoTransacao);
					x.DescricaoRede = cartao.Cartao.Rede;
					x.Taxa = cartao.Cartao.TaxaDto;
					x.PessoaDocumentoFiscalNome = _pessoaDto.Nome;
					x.PessoaDocumentoFiscalReferencia = _pessoaDto.Id;
					x.Pessoa = cartao.Cartao.Pessoa;
					// IsCarteiraDigital is the flag that tells the card case (false) from the
					// digital-wallet case (true).
					x.IsCarteiraDigital = false;
				});
				item.EspeciePagamento.ToDo<EspeciePagamentoCarteiraDigitalDto>(carteiraDigital =>
				{
					x.Descricao = string.Format("Código autorização: {0}", carteiraDigital.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao);
					x.DescricaoRede = carteiraDigital.TransacaoCarteiraDigital.Rede;
					x.Taxa = carteiraDigital.TransacaoCarteiraDigital.TaxaDto;
					x.PessoaDocumentoFiscalNome = _pessoaDto.Nome;
					x.PessoaDocumentoFiscalReferencia = _pessoaDto.Id;
					x.Pessoa = carteiraDigital.TransacaoCarteiraDigital.Pessoa;
					x.IsCarteiraDigital = true;
				});
			});
			
			return item;
		}

		/// <summary>
		/// Called by the species selector when a gift voucher is chosen. The check runs through
		/// DormirAsync after 500, and compares the voucher against the instalment's Valor at that
		/// moment.
		/// </summary>
		private void SetouValePresente(ValePresenteDto valePresente)
		{
			DormirAsync(500, o =>
			{
				// Greater voucher: the user is asked to go on, and any answer other than Yes
				// returns the selector to its first species. Equal values show nothing.
				if (valePresente.Valor > Valor)
				{
					var msg = "O valor do vale presente é maior que o valor da parcela.";
					msg += string.Format("\nVale Presente: {0:c2}", valePresente.Valor);
					msg += string.Format("\nParcela: {0:c2}", Valor);
					msg += string.Format("\nDeseja continuar?");

					if (DialogoFactory.MostrarDialogoSimNao(msg, false, 0, HorizontalAlignment.Center) != MessageBoxResult.Yes)
					{
						Especies.PosicionarNoPrimeiro();
					}
				}
				else if (valePresente.Valor < Valor)
				{
					var msg = "O valor do vale presente é menor que o valor da parcela.";
					msg += string.Format("\nVale Presente: {0:c2}", valePresente.Valor);
					msg += string.Format("\nParcela: {0:c2}", Valor);

					DialogoFactory.MostrarDialogoConfirma(msg, false, HorizontalAlignment.Center);
					Especies.PosicionarNoPrimeiro();
				}
			});
		}
		
		/// <summary>
		/// Replaces the person that later ObterCheque and ObterDto calls read; this is why
		/// _pessoaDto is not readonly.
		/// </summary>
		public void SetarPessoa(PessoaDto pessoa)
		{
			this._pessoaDto = pessoa;
		}
	}
}
