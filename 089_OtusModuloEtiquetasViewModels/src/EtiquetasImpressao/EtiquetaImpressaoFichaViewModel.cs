/*
 * Screen for printing labels. Once navigation parameters arrive, it loads the label setups from
 * the service into Model. Its print and DAV commands hand the work to the current
 * EtiquetaImpressaoFormulario. Both commands use PodeImprimir as their check, so they are enabled
 * only while a form exists and reports itself valid.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoFichaViewModel : FichaBase<EtiquetaConfiguracaoDto, EtiquetaImpressaoViewModel>
    {
        private readonly IWService _service;

        public EtiquetaImpressaoFichaViewModel(IWService service) : base(string.Empty)
        {
            _service = service;
            // The commands are created in the constructor, so they exist before any form is set
            // and can be bound at once.
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            GerarDavCommand = new AsyncCommand(GerarDav, PodeImprimir);
        }

        protected override async void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The loaded setups become the screen's model, which is what feeds the form and its
            // tabs.
            base.Model = await ObterDadosEtiqueta();
        }

        private async Task<IEnumerable<EtiquetaConfiguracaoDto>> ObterDadosEtiqueta()
        {
            try
            {
                return await _service.Canal<IEtiquetaConfiguracaoModuleService, Task<IEnumerable<EtiquetaConfiguracaoDto>>>(x => x.ObterDtoAsync());
            }
            catch (System.Exception exception)
            {
                // Shows the error text to the user first, then rethrows, so the failure still
                // reaches the awaiting caller.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
                throw;
            }
        }

        private void Imprimir()
        {
            ((EtiquetaImpressaoFormulario)Formulario).Imprimir();
        }

        private async Task GerarDav()
        {
            await ((EtiquetaImpressaoFormulario)Formulario).GerarDav();
        }

        public bool PodeImprimir()
        {
            return !Formulario.IsNull() && Formulario.Valido;
        }

        public System.Windows.Input.ICommand ImprimirCommand { get; set; }
        public System.Windows.Input.ICommand GerarDavCommand { get; set; }

        public override void Dispose()
        {
            // Detaches the parameter handler before base disposal, so later navigation no longer
            // reaches this screen.
            base.ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
