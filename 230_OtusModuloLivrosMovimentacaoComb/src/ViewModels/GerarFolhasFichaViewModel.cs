/*
 * Drives the sheet-generation screen. GerarCommand is enabled only while the form exists and is
 * valid. Running it reads a VolumeDto from the form, confirms unusual cases with the user, asks
 * the service to generate the sheets, then closes the screen and previews the returned sheets. Any
 * exception is shown as a message, and the loader is hidden in every outcome.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.LivrosMovimentacaoCombustivel.Reports;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Action = System.Action;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class GerarFolhasFichaViewModel : FichaBase<VolumeDto, GerarFolhasViewModel>
    {
        private readonly IWService _service;

        public GerarFolhasFichaViewModel(IWService service) : base("")
        {
            _service = service;

            GerarCommand = new AsyncCommand(Gerar, PodeGerar);
        }

        private async Task Gerar()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gerando...");

                var dto = ((IFormularioEntity)Formulario).ToDto<VolumeDto>();

                // The service check runs first, and the user is asked only when it reports a gap
                // longer than a day. Answering No stops here, and the finally block still hides
                // the loader.
                if (_service.Canal<ILivroMovimentacaoCombustivelModuleService, bool>(c => c.ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(dto.Data))
                    && DialogoFactory.MostrarDialogoSimNao("Atenção! Intervalo de geração desde a última folha é maior que um dia! Continuar?")
                    == MessageBoxResult.No)
                {
                    return;
                }

                dto.GerarProximasAutomaticamente = false;

                // TotalDays is truncated. With today the 10th, a Data of the 7th gives 3 and the
                // user is asked. Yesterday at noon gives 0.5, which becomes 0, so automatic
                // generation stays off.
                if (((int)DateTime.Today.Subtract(dto.Data).TotalDays) >= 1)
                {
                    dto.GerarProximasAutomaticamente = DialogoFactory.MostrarDialogoSimNao("Deseja gerar as demais folhas automaticamente até o dia de ontem?") == MessageBoxResult.Yes;
                }

                var folhas = await _service.Canal<ILivroMovimentacaoCombustivelModuleService, Task<System.Collections.Generic.IEnumerable<FolhaDto>>>(x => x.GerarFolhas(dto));

                // Close confirmation is turned off first, so closing the finished screen does not
                // prompt the user.
                DisableConfirmOnClose();
                FecharView();

                var report = new RelatorioFolhaLmc(folhas);
                report.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeGerar()
        {
            return Formulario != null && Formulario.Valido;
        }

        public ICommand GerarCommand { get; set; }
    }
}
