/*
 * Form for editing an existing manifest, with the same preview and save flow as the add form.
 * Saving transmits the updated DTO through the manifest module service and then runs the base
 * save. If the transmission throws, the base save is skipped. Unlike the add form, the preview
 * command is always enabled, so it can run while the form is still invalid.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using

    using System;
    using System.Threading.Tasks;
    using DevExpress.Mvvm;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Models;
    using Infraestrutura.Reports;
    using Infraestrutura.ViewModels;
    using Reports.EspelhoMdfe;
    using System.Windows.Input;
    using Models;

    #endregion
    public class ManifestoEletronicoDocumentoFiscalFichaAtualizarViewModel : FichaBaseAtualizar<ManifestoEletronicoDocumentoFiscalDto,
        ManifestoEletronicoDocumentoFiscalViewModel, IManifestoEletronicoDocumentoFiscalModuleService>
    {
        private readonly INotificacao _notificacao;

        public ManifestoEletronicoDocumentoFiscalFichaAtualizarViewModel(IWService service, INotificacao notificacao) : base(service)
        {
            _notificacao = notificacao;

            // The CanExecute check always returns true. A preview from an incomplete form only
            // surfaces errors through the exception handler below.
            ImprimirPreviewDocumentoFiscalEletronicoCommand =
                new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, () => true);
        }

        /// <summary>
        /// Imprimir preview da documento fiscal eletronico
        /// numero referente ao mdf-e
        /// </summary>
        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                // The preview uses the form's current values, including unsaved edits. The finally
                // block hides the loader on both success and failure.
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");
                // montar manifesto
                var manifesto = Formulario.ToDto<ManifestoEletronicoDocumentoFiscalDto>();
                // passar para o preview o manifesto
                var report = new EspelhoManifestoDocumentoFiscal(manifesto).Processar();
                // visualizar preview report
                report.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                // Report errors are shown to the user and not rethrown, so the command never
                // faults.
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Gravar a partir de uma transmissão
        /// </summary>
        protected override async Task Gravar()
        {
            // Awaited first, so an exception here propagates and the base save does not run.
            await Service.Canal(async (IManifestoEletronicoDocumentoFiscalModuleService s) => await s.TransmitirAsync(DtoAtualizado));

            await base.Gravar();
        }

        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }
    }
}
