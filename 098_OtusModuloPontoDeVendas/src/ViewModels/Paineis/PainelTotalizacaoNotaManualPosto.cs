/*
 * Fuel-station variant of the manual invoice panel. The prompt asks for a digits-only number with
 * no issue date, using the same default and duplicate rules. Finalization skips the background
 * emission. The pre-document is saved to a local repository, and its fuel dispensings are marked
 * as invoiced on the server. A cupom is printed through the left panel only when the ECF service
 * is ready. The document panel is then closed and the panel state reset. Finally the view
 * navigates back and an event announces the end of the sale.
 */
using MelriRa.Application.Main.Dto.DTOs.SaidasDto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using System;
using System.Linq;
using System.Windows;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoNotaManualPosto : PainelTotalizacaoNotaManual
    {
        private readonly IRepositoryBaseWrite<PreDocumentoFiscalNotaManualPosto> _preDocumentoFiscalNotaManualPostoRepositoryWrite;
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelTotalizacaoNotaManualPosto() { }

        public PainelTotalizacaoNotaManualPosto(NotaManualService notaManualService, ISessaoService sessaoService, 
            IRepositoryBaseWrite<PreDocumentoFiscalNotaManualPosto> preDocumentoFiscalNotaManualPostoRepositoryWrite,
            IWService service, IEventPublisher eventPublisher, Seletor<IPainel> seletor, Seletor<IPainel> seletorEsquerdo, 
            ITefService tefService, IImpressoraNaoFiscalService impressoraNaoFiscalService, IFarmaciaService farmaciaService, 
            IConfiguracaoClientService configuracaoClientService, IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IMobileService mobileService) 
            : base(notaManualService, tefService, sessaoService, eventPublisher, seletor, impressoraNaoFiscalService, seletorEsquerdo, farmaciaService, service, 
                  configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        {
            _preDocumentoFiscalNotaManualPostoRepositoryWrite = preDocumentoFiscalNotaManualPostoRepositoryWrite;
            _service = service;
            _eventPublisher = eventPublisher;
            _seletorEsquerdo = seletorEsquerdo;
        }

        protected override void AdicionarMensagemPromocional(int numeroNotaManual)
        {
            // Uses the station-specific promotional message type for the chosen number.
            var mensagemPosto = NotaManualPostoMensagemPromocional.Criar().ComNumero(numeroNotaManual);
            AdicionarMensagemPromocional(mensagemPosto);
        }

        /// <summary>
        /// There is no background emission or retry dialog here; persisting and printing happen in
        /// TerminarFinalizacaoDocumentoFiscal.
        /// </summary>
        protected override void FinalizarDocumentoFiscal()
        {
            TerminarFinalizacaoDocumentoFiscal();
        }

        protected override bool InformarNumeroNotaFiscal()
        {
            if (!_service.OnlineMsg())
            {
                return false;
            }

            var numeroInicial = string.Empty;

            try
            {
                numeroInicial = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Numero == 0
                    ? _service.Canal<INotaManualModuleService, long>(service => service.ProximoNumeroNotaManual()).ToStringOrEmpty()
                    : Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Numero.ToStringOrEmpty();
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
                return false;
            }

            // The text is passed by ref, so whatever the dialog leaves in numeroInicial is what
            // both the cancel path and the accepted path store. Unlike the base prompt, an entry
            // that converts to 0 is not replaced by the sequence number.
            var resultado = DialogoFactory.MostrarDialogoEntradaString(ref numeroInicial, "Número da nota fiscal", "Informe o número da nota fiscal",
                isPv: true, defaultText: numeroInicial, apenasNumeros: true);

            if (resultado != MessageBoxResult.OK)
            {
                // On cancel the current text is kept on the pre-document, so the next prompt
                // offers it again.
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarNumero(numeroInicial.ToInt());
                return false;
            }

            // A duplicate restarts the prompt recursively until a free number or a cancel.
            if (_service.Canal<INotaManualModuleService, bool>(x => x.Existe(numeroInicial.ToInt())))
            {
                DialogoFactory.MostrarDialogoConfirma("O número da nota fiscal já existe!", false);
                return InformarNumeroNotaFiscal();
            }

            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarNumero(numeroInicial.ToInt());
            AdicionarMensagemPromocional(numeroInicial.ToInt());

            return true;
        }

        /// <summary>
        /// Any failure shows the exception and skips the remaining steps. Steps that already ran,
        /// such as the local save, are not undone.
        /// </summary>
        protected override void TerminarFinalizacaoDocumentoFiscal()
        {
            try
            {
                var painelDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>();

                var preDocumentoFiscal = painelDocumentoFiscal.PreDocumentoFiscal;

                // Payments, observation and surcharge/discount must be set before the entity is
                // built from the pre-document, so the saved copy includes them.
                preDocumentoFiscal.SetarPagamentos(ContraVale, Lista.Itens.ToArray());

                PreencherObservacaoComMensagemPromocional(preDocumentoFiscal);

                preDocumentoFiscal.SetarAcrescimoDesconto(AcrescimoDesconto);

                var preDocumentoFiscalEntity = new PreDocumentoFiscalNotaManualPosto(preDocumentoFiscal);

                _preDocumentoFiscalNotaManualPostoRepositoryWrite.Add(preDocumentoFiscalEntity);

                // Sends the ids of the dispensings behind every fuel line, with the invoice
                // number, so those dispensings are marked as invoiced.
                _service.Canal<IPostoCombustivelModuleService>(x => x.AtualizarStatusAbastecimentosEmitidoNotaFiscal(
                    preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalCombustivel>().Select(a => a.Abastecimento.Id), preDocumentoFiscal.Numero));


                // Printing through the left station panel happens only when the ECF service
                // reports ready. Otherwise the sale completes without a cupom.
                if (EmissorService.To<NotaManualService>().EcfServicePronto)
                {
                    _seletorEsquerdo.Get<PainelEsquerdoPosto>().EmitirCupomFiscalNotaManual(preDocumentoFiscalEntity);
                }

                Seletor.Get<IPainelDocumentoFiscal>().FinalizarDocumentoFiscal();

                ReiniciarVariaveis();

                Seletor.Voltar();

                // These flags are cleared after navigating back, so the next sale repeats the
                // waiter commission, cashback and table credit checks.
                VerificouComissaoGarcom = false;
                VerificouCashback = false;
                VerificouMesaContaCredito = false;
                _eventPublisher.Publish(new TerminouNotaFiscalManualPostoEvent());
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }
    }
}
