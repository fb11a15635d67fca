/*
 * Drives a payment through a POS terminal via a mobile service. Load subscribes to the service's
 * events, shows a placeholder row and immediately calls EnterMethod, which asks the service to
 * create a transaction for the terminal PDV number and the amount given to SetarValor. The events
 * update the left-side message panel and record the pending transaction. On approval they route
 * the payment to the receiving panel, the table-account credit panel or the totalization panel,
 * according to flags set beforehand. FecharPainel is the common exit: it leaves the panel, hides
 * the loader and unsubscribes, so every Load must subscribe again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Export;
using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Log;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.PixPinPad;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services.Helper;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelBuscaMeioPagamentoTerminalPos 
		: PainelListaBase<PainelBuscaMeioPagamentoTerminalPos, MeioPagamentoTerminalPosLocal>,
		IAtalhos,
		IMenuRibbon
	{
        #region Properties

	    /// <summary>
	    /// The left selector only drives the message panel; the base Seletor, passed in as the
	    /// right one, reaches every other panel.
	    /// </summary>
	    private readonly Seletor<IPainel> _seletorEsquerdo;
	    private readonly IMobileService _mobileService;
	    private decimal _valorPagamento;
	    /// <summary>
	    /// This holds a value from the creation event until FecharPainel. While it is set, Enter is
	    /// disabled and Esc cancels the transaction instead of closing.
	    /// </summary>
	    private TransacaoDto _emPagamento;
	    /// <summary>
	    /// Together with _isMesaContaCreditoCliente, this picks the completion route; receiving
	    /// wins if both are set. Each flag is cleared only by its own completion path.
	    /// </summary>
	    private bool _recebimento;
        private readonly IEmissorService _emissorService;
	    private bool _isMesaContaCreditoCliente = false;
        #endregion


        public PainelBuscaMeioPagamentoTerminalPos()
		{
		}
		public PainelBuscaMeioPagamentoTerminalPos(IEmissorService emissorService, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IMobileService mobileService)
			: base(seletorDireito)
		{
            // Construction failures are shown to the operator instead of propagating.
            try
            {
                _emissorService = emissorService;
                _seletorEsquerdo = seletorEsquerdo;
                _mobileService = mobileService;

                FecharCommand = new DelegateCommand(FecharMethod, PodeVoltar);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
		}
        
		public override void Load()
		{
			// Handlers are attached before EnterMethod starts the transaction, so the creation
			// event reaches this panel.
			AssinarEventos();
			CarregarMeiosPagamento();

		    EnterMethod();
		}

		private void CarregarMeiosPagamento()
		{			
			Lista.Limpar();
			// The placeholder row gives the list a selected item, which PodeEnterCommand requires.
			Lista.Adicionar(MeioPagamentoTerminalPosLocal.Criar().ComDescricao("Iniciando transação..."));

			Lista.PosicionarNoPrimeiro();

			RecuperarFoco();
		}

		private void MobileServiceOnTransacaoTransacionandoEvent(object o, TransacaoDto transacaoDto)
		{
			_seletorEsquerdo.Get<PainelMensagem>().AlterarMensagem("Pagamento sendo processado");
		}

		private void MobileServiceOnTransacaoCanceladaEvent(object o, TransacaoDto transacaoDto)
		{
			// The operator message is restored from the fiscal document panel's state before the
			// cancellation notice is shown.
			_seletorEsquerdo.Get<PainelMensagem>().AlterarMensagem(Seletor.Get<PainelDocumentoFiscal>().Estado.MensagemOperador);

            DialogoFactory.MostrarDialogoConfirma($"O pagamento foi cancelado. ID do pagamento: {transacaoDto.Id}.", false, HorizontalAlignment.Center);

			FecharPainel();
		}

		private void MobileServiceOnTransacaoConcluidaEvent(object o, TransacaoDto transacaoDto)
		{
			_seletorEsquerdo.Get<PainelMensagem>().AlterarMensagemTimer("Pagamento aprovado",5);
		    if (_recebimento)
		    {
		        // After the DormirAsync(300, …) pause, the panel closes first. The terminal
		        // receipt is then added to the management report, and only then is the payment
		        // handed to the receiving panel and the flag cleared.
		        DormirAsync(300, x =>
		                         {
		                             FecharPainel();
		                         
		                             _emissorService.AdicionarRelatorioGerencialTerminalPos(transacaoDto.ImpressoComprovante);
		                             Seletor.Get<PainelRecebimento>().FinalizarPagamentoTerminalPos(transacaoDto.PagamentoTransacao);
		                             _recebimento = false;
		                         });
		        return;
		    }

		    if (_isMesaContaCreditoCliente)
		    {
		        DormirAsync(300, x =>
		                    {
		                        FecharPainel();

		                        _emissorService.AdicionarRelatorioGerencialTerminalPos(transacaoDto.ImpressoComprovante);
		                        Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoTerminalPos(transacaoDto.PagamentoTransacao);
		                        _isMesaContaCreditoCliente = false;
		                    });
		        return;
		    }
            // Default route when neither flag is set: the payment goes to the totalization panel.
            DormirAsync(300, x =>
                              {
                                  FecharPainel();

                                  _emissorService.AdicionarRelatorioGerencialTerminalPos(transacaoDto.ImpressoComprovante);
                                  Seletor.Get<PainelTotalizacaoEmissorBase>().AdicionarPagamentoTransacao(transacaoDto.PagamentoTransacao, 27);
                              });
		}

		private void MobileServiceOnTransacaoCriadaEvent(object o, TransacaoDto transacaoDto)
		{
			// From here on, FecharMethod cancels this transaction rather than simply closing.
			_emPagamento = transacaoDto;
			_seletorEsquerdo.Get<PainelMensagem>().AlterarMensagem("Verifique o dispositivo mobile");

			RecuperarFoco();
		}

		private void FecharPainel()
		{	
			_emPagamento = null;
			// The selector steps back only if this panel is the current one, so an event arriving
			// after the operator moved elsewhere does not pop another panel.
			FecharPainelBuscaMeioPagamentoMobile();

			LoaderProcessoService.EsconderLoader();

			// Without unsubscribing, later events from the shared mobile service would still reach
			// this panel and route payments again.
			DesassinarEventos();
		}

		private void FecharPainelBuscaMeioPagamentoMobile()
		{
			if (Seletor.Painel.Is<PainelBuscaMeioPagamentoTerminalPos>())			
				Seletor.Voltar();			
		}
        
		/// <summary>
		/// An error hides the loader but leaves the panel open and subscribed, so the operator can
		/// retry with Enter or leave with Esc.
		/// </summary>
		private void MobileServiceOnErroEvent(object sender, Exception exception)
		{
			LoaderProcessoService.EsconderLoader();
            HelperException.ShowLastException(exception);
        }

		private void AssinarEventos()
		{
			_mobileService.TransacaoCriadaEvent += MobileServiceOnTransacaoCriadaEvent;
			_mobileService.TransacaoTransacionandoEvent += MobileServiceOnTransacaoTransacionandoEvent;
			_mobileService.TransacaoCanceladaEvent += MobileServiceOnTransacaoCanceladaEvent;

			_mobileService.TransacaoConcluidaEvent += MobileServiceOnTransacaoConcluidaEvent;

			_mobileService.ErroEvent += MobileServiceOnErroEvent;
		}

		private void DesassinarEventos()
		{
			_mobileService.TransacaoCriadaEvent -= MobileServiceOnTransacaoCriadaEvent;
			_mobileService.TransacaoTransacionandoEvent -= MobileServiceOnTransacaoTransacionandoEvent;
			_mobileService.TransacaoCanceladaEvent -= MobileServiceOnTransacaoCanceladaEvent;

			_mobileService.TransacaoConcluidaEvent -= MobileServiceOnTransacaoConcluidaEvent;

			_mobileService.ErroEvent -= MobileServiceOnErroEvent;
		}

	    public string Titulo => "Terminal POS";

        public override bool PodeVoltar()
		{
			return true;
		}

		public override bool PodeEnterCommand()
		{
			// Enter is allowed only when no transaction is pending and the list has a selected
			// row.
			return _emPagamento.IsNull() && Lista.IsNotNull() && Lista.PossuiItemSelecionado;
		}

		public void SetarValor(decimal valor)
		{
			_valorPagamento = valor;
		}

	    public void SetarRecebimento(bool recebimento)
	    {
	        _recebimento = recebimento;
	    }

	    public void SetarMesaContaCreditoCliente(bool isMesaContaCreditoCliente)
	    {
	        _isMesaContaCreditoCliente = isMesaContaCreditoCliente;
	    }

	    public IReadOnlyCollection<string> Atalhos => new List<string> {"[ Enter ] Confirmar", "[ ESC ] Sair/Cancelar"};
		public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
		                                                 {
			                                                 new ItemMenuAtalho("Enter", "Escolher meio de pagamento", new DelegateCommand(EnterMethod, PodeEnterCommand)),
			                                                 new ItemMenuAtalho("Esc", "Sair/Cancelar", new DelegateCommand(FecharMethod, PodeVoltar))
		                                                 };

		public override void EnterMethod()
		{
		    LoaderProcessoService.MostrarLoader("Processando...");

            // Only failure is handled in the continuation, marshalled to the main thread. Success
            // is reported through the service events.
            _mobileService.CriarAsync(Infraestrutura.Models.DadosSistema.NumeroPdvTerminalPos, _valorPagamento).ContinueWith(task =>
		    {
		        ThreadPrincipal.Executar(() =>
		        {
		            if (task.IsFaulted)
		            {
		                LoaderProcessoService.EsconderLoader();
		                HelperException.ShowLastException(task.Exception);
		            }
		        });
		    });
		}

		public override void FecharMethod()
		{
			// With a transaction pending, Esc only requests cancellation. The panel is closed
			// later by the cancellation event handler.
			if (_emPagamento.IsNotNull())
			{
				Cancelar();
				return;
			}

			FecharPainel();
		}

		private void Cancelar()
		{
			LoaderProcessoService.MostrarLoader("Cancelando pagamento...");

			_mobileService.CancelarAsync(_emPagamento.Id).ContinueWith(task =>
			                                                            {
			                                                                ThreadPrincipal.Executar(() =>
			                                                                                            {
			                                                                                                // On failure, the pending transaction stays set, so
			                                                                                                // Esc will try to cancel again.
			                                                                                                if (task.IsFaulted)
			                                                                                                {
			                                                                                                    LoaderProcessoService.EsconderLoader();
			                                                                                                    HelperException.ShowLastException(task.Exception);
                                                                                                            return;
			                                                                                                }

			                                                                                                // In receiving mode, the receiving panel is told the
			                                                                                                // payment was not finalized. _recebimento itself is
			                                                                                                // not cleared here.
			                                                                                                if (_recebimento)
			                                                                                                    Seletor.Get<PainelRecebimento>().SetarPagamentoNaoFinalizadoViaTerminalPos();
			                                                                                            });
			                                                            });
		}
	}
}
