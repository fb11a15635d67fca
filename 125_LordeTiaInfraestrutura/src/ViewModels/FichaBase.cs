/*
 * Navigation page that builds its form once navigation parameters arrive. The constructor
 * subscribes to ParametroInformado, which NavigationBase raises from OnNavigatedTo after setting
 * Cor. The handler creates a TViewModel by reflection and, if no form exists yet, asks it for one.
 * Dispose unsubscribes and clears the form before the base cleanup.
 */
using System;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using Prism.Regions;

namespace LordeTia.Infraestrutura.ViewModels
{
    public class FichaBase<TViewModel> : NavigationBase
       
    {
        public FichaBase(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService)
        {
            _eventosDeInstalacaoService = eventosDeInstalacaoService;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            ParametroInformado += OnParametroInformado;
        }

        private readonly IEventosDeInstalacaoService _eventosDeInstalacaoService;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // Created by reflection, so TViewModel needs a public constructor taking a color,
                // the events service, the file service and the registry service, in that order; a
                // mismatch ends in the message box below.
                var viewModel = Activator.CreateInstance(typeof(TViewModel), Cor, _eventosDeInstalacaoService, _arquivoService, _registroWindowsService);

                // A form is built only on the first navigation. If the view model does not
                // implement IViewModelPrincipal, Formulario stays null.
                if (Formulario == null)
                    Formulario = (viewModel as IViewModelPrincipal)?.CriarFormulario();

            }
            catch (Exception exp)
            {
                MessageBox.Show($"FichaBase.cs : {exp.Message}");
            }
        }

        #region Propriedades

        public IFormulario Formulario
        {
            get => GetProperty(() => Formulario);
            set => SetProperty(() => Formulario, value);
        }

        #endregion

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            Formulario = null;
            base.Dispose();
        }
    }
}
