/*
 * Backs the screen for editing an existing inbound electronic invoice, building the same form type
 * as the add screen and offering a command that prints the invoice's mirror report. The
 * constructor keeps the event publisher and the non-fiscal printer service and wires the print
 * command. CriarFormulario, overridden from the base, gives the form the main view model's
 * movement DTO, the services and the base class's callbacks. Printing converts the form to a
 * MovimentacaoDto, builds the report and sends it to the printer inside a loader.
 */
using System;
using DevExpress.Mvvm;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.CustomException.Base;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada
{
    public class NotaFiscalEletronicaEntradaFichaAtualizarViewModel :
        FichaAtualizarDocumentoFiscalEletronico<NotaFiscalEletronicaEntradaViewModel, INotaFiscalEletronicaEntradaModuleService>
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        public NotaFiscalEletronicaEntradaFichaAtualizarViewModel(
            IWService service,
            IAutenticacaoService autenticacaoService,
            INotificacao notificacao,
            IEventPublisher eventPublisher,
            IBoletoProxyService boletoProxyService,
            IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
            _eventPublisher = eventPublisher;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // The CanExecute delegate always returns true, so the preview can be requested
            // whatever state the form is in, unlike the add screen, which requires a valid form.
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, () => true);
        }

        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");
                // Converts the form as it stands, with no recalculation call first, and builds the
                // mirror report from that DTO.
                var relatorio = new RelatorioEspelhoDocumentoFiscal(((IFormularioEntity)Formulario).ToDto<MovimentacaoDto>());
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorio);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown from the command, and the
                // finally block below hides the loader on both paths.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected override void CriarFormulario()
        {
            Formulario = new NotaFiscalEletronicaEntradaFormulario(
                ViewModel.MovimentacaoDto,
                Service,
                AutenticacaoService,
                PesquisarProdutoServico,
                Navegar,
                DeclararImportacao,
                NavegarView,
                _eventPublisher, this);
        }

        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }
    }
}
