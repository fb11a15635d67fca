/*
 * Ficha view models for adding and for updating a CT-e; both extend the generic ficha bases with a
 * preview-print command and a save that transmits first. The preview turns the current Formulario
 * into a DTO and opens RelatorioEspelhoCteOs or RelatorioEspelhoCte, chosen by
 * IsCteOutrosServicos, between showing and hiding the process loader. Saving awaits
 * TransmitirAsync on the module service with DtoAtualizado and only then runs the base Gravar, so
 * the base save always comes after the transmission.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Conversao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.DocumentoFiscal;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConhecimentosTransporteEletronico.Reports.EspelhoCte;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ConhecimentoTransporteEletronicoFichaAdicionarViewModel : FichaBaseAdicionar<ConhecimentoTransporteEletronicoDto, ConhecimentoTransporteEletronicoViewModel, IConhecimentoTransporteEletronicoModuleService>
    {
        readonly INotificacao _notificacao;

        public ConhecimentoTransporteEletronicoFichaAdicionarViewModel(IWService service, INotificacao notificacao)
            : base(service)
        {
            _notificacao = notificacao;
            // The command is enabled only while PodeImprimirPreviewDocumentoFiscalEletronico
            // holds, so with no Formulario or an invalid one the preview cannot be started from
            // this ficha.
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
        }

        private bool PodeImprimirPreviewDocumentoFiscalEletronico()
        {
            return Formulario != null && Formulario.Valido;
        }

        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");

                var dto = Formulario.ToDto();

                // A DTO with IsCteOutrosServicos set goes to RelatorioEspelhoCteOs and any other
                // goes to RelatorioEspelhoCte; the report is processed before its preview dialog
                // opens.
                if (dto.IsCteOutrosServicos)
                {
                    new RelatorioEspelhoCteOs(dto).Processar().ShowPreviewDialog();
                }
                else
                {
                    new RelatorioEspelhoCte(dto).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception ex)
            {
                // Errors from building the DTO or the report are shown to the user and not
                // rethrown.
                HelperException.ShowLastException(ex, "", false);
            }
            finally
            {
                // Runs on success and on failure, so the loader opened above is hidden either way.
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected async override Task Gravar()
        {
            // If the awaited transmission throws, base.Gravar is not reached.
            await servico.RealizarTarefaAsync(s => s.TransmitirAsync(DtoAtualizado));

            await base.Gravar();
        }

        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }
    }

    public class ConhecimentoTransporteEletronicoFichaAtualizarViewModel : FichaBaseAtualizar<ConhecimentoTransporteEletronicoDto, ConhecimentoTransporteEletronicoViewModel, IConhecimentoTransporteEletronicoModuleService>
    {
        readonly INotificacao _notificacao;

        public ConhecimentoTransporteEletronicoFichaAtualizarViewModel(IWService service, INotificacao notificacao)
            : base(service)
        {
            _notificacao = notificacao;
            // Unlike the add ficha, the preview stays enabled whatever the state of Formulario.
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, () => true);
        }

        private void ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");

                var dto = Formulario.ToDto();

                if (dto.IsCteOutrosServicos)
                {
                    new RelatorioEspelhoCteOs(dto).Processar().ShowPreviewDialog();
                }
                else
                {
                    new RelatorioEspelhoCte(dto).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected async override Task Gravar()
        {
            // Same order as the add ficha: transmit DtoAtualizado first, then the base save.
            await servico.RealizarTarefaAsync(s => s.TransmitirAsync(DtoAtualizado));

            await base.Gravar();
        }
        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }
    }
}
