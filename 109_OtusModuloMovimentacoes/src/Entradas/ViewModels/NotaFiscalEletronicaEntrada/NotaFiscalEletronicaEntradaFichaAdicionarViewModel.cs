/*
 * Backs the screen for adding an inbound electronic invoice: it builds the invoice form and offers
 * a command that prints a mirror report of the invoice being entered. The constructor keeps the
 * event publisher and the non-fiscal printer service and wires the print command. CriarFormulario,
 * overridden from the base, gives the form the main view model's movement DTO, the services and
 * the base class's search and navigation callbacks. Printing recalculates the movement, converts
 * the form to a MovimentacaoDto, builds the report and sends it to the printer, all inside a
 * loader.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.CustomException.Base;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao;
using Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada
{
    public class NotaFiscalEletronicaEntradaFichaAdicionarViewModel :
        FichaAdicionarDocumentoFiscalEletronico<NotaFiscalEletronicaEntradaViewModel, INotaFiscalEletronicaEntradaModuleService>
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        public NotaFiscalEletronicaEntradaFichaAdicionarViewModel(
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
            // The second delegate is CanExecute, so the preview stays disabled until
            // PodeImprimirPreviewDocumentoFiscalEletronico returns true.
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
        }

        private bool PodeImprimirPreviewDocumentoFiscalEletronico()
        {
            // Requires a form that reports itself valid; with no form yet, the null check returns
            // false instead of throwing on Valido.
            return Formulario != null && Formulario.Valido;
        }

        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");
                // Runs the form's movement calculation before the DTO is taken on the next line,
                // so the report is built afterwards; the null-conditional skips it when To yields
                // null.
                Formulario.To<NotaFiscalEletronicaEntradaFormulario>()?.OnObterMovimentacaoCalculada();
                var relatorio = new RelatorioEspelhoDocumentoFiscal(((IFormularioEntity)Formulario).ToDto<MovimentacaoDto>());
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorio);
            }
            catch (Exception ex)
            {
                // Any failure while calculating, converting or printing is shown to the user
                // instead of escaping the command; the finally block hides the loader on both
                // paths.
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
