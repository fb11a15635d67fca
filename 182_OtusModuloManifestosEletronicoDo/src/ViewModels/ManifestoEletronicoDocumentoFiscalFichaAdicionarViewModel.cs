/*
 * Form for creating a manifest. Saving first transmits the updated DTO through the manifest module
 * service and only then runs the base save. If the transmission throws, the exception propagates
 * and the base save does not run. A preview command builds a DTO from the form and shows it in a
 * report preview dialog. It is enabled only while a form exists and is valid.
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
    public class ManifestoEletronicoDocumentoFiscalFichaAdicionarViewModel : FichaBaseAdicionar<ManifestoEletronicoDocumentoFiscalDto,
        ManifestoEletronicoDocumentoFiscalViewModel, IManifestoEletronicoDocumentoFiscalModuleService>
    {
        private readonly INotificacao _notificacao;

        public ManifestoEletronicoDocumentoFiscalFichaAdicionarViewModel(IWService service, INotificacao notificacao) : base(service)
        {
            _notificacao = notificacao;

            ImprimirPreviewDocumentoFiscalEletronicoCommand =
                new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
        }

        private bool PodeImprimirPreviewDocumentoFiscalEletronico()
        {
            // The form must exist and pass its validation before a preview can be printed.
            return Formulario != null && Formulario.Valido;
        }

        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                // The loader is shown before the report is built. The finally block hides it
                // again, whether the preview succeeds or fails.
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
                // Any failure while building or showing the report is shown to the user and not
                // rethrown.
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
            // Transmission is awaited before the base save, so a failed transmission leaves the
            // record unsaved.
            await Service.Canal(async (IManifestoEletronicoDocumentoFiscalModuleService s) => await s.TransmitirAsync(DtoAtualizado));

            // gravar
            await base.Gravar();
        }

        #region propriedades

        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }

        #endregion
    }
}
