/*
 * Edits a batch of volume adjustments. The list arrives once through a navigation parameter and is
 * wrapped and sorted into AjustesVolumesItens. GravarCommand sends the wrapped DTOs to
 * ITanqueModuleService in one call and closes the view on success.
 */
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class AjustarVolumesFichaViewModel : FichaBase<IEnumerable<AjusteVolumeDto>, AjustarVolumesFichaViewModel>
    {
        private readonly IWService _service;

        public AjustarVolumesFichaViewModel(IWService service) : base("Ajustes de volumes")
        {
            _service = service;
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }
        
        public IEnumerable<AjustarVolumeItemViewModel> AjustesVolumesItens
        {
            get => GetProperty(() => AjustesVolumesItens);
            set => SetProperty(() => AjustesVolumesItens, value);
        }

        private async Task Gravar()
        {
            LoaderProcessoService.MostrarLoader("Gravando...");

            // ContinueWith inspects the outcome itself, so a failed service call surfaces through
            // task.Exception rather than from the await. UI work goes through ThreadPrincipal
            // because the continuation may run off the UI thread.
            await _service.Canal<ITanqueModuleService, Task>(service =>
                    service.SalvarAjustesVolume(AjustesVolumesItens.Select(x => x.AjusteVolumeDto)))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        DisableConfirmOnClose();
                        FecharView();
                    });
                });
        }

        private bool PodeGravar()
        {
            return AjustesVolumesItens != null;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Once items exist, later parameter notifications are ignored, so the list being
            // edited is never replaced.
            if (AjustesVolumesItens != null)
                return;

            // nameof on the generic type yields just "IEnumerable", so the caller must store the
            // sequence under that key. A missing or differently typed value becomes null, and
            // Select then throws.
            var ajustesVolumes = navigationParameters[nameof(IEnumerable<AjusteVolumeDto>)]
                as IEnumerable<AjusteVolumeDto>;

            // ToList fixes the wrapped instances that Gravar later reads. Items are ordered by
            // Numero, so 3, 1, 2 display as 1, 2, 3.
            AjustesVolumesItens = ajustesVolumes
                .Select(AjustarVolumeItemViewModel.Criar)
                .OrderBy(x => x.AjusteVolumeDto.Numero)
                .ToList();
        }

        public ICommand GravarCommand { get; set; }
    }
}
