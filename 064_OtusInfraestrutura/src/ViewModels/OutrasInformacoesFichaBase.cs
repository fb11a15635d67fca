/*
 * Base for a form screen that shows extra information about a view model passed in by navigation.
 * The navigated view model and the service are given to a TFormulario built by reflection. A print
 * command is enabled only when the form's selected tab supports printing. It sends that tab to
 * both a report print and a grid print.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Services;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Resources;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class OutrasInformacoesFichaBase<TDto, TViewModel, TFormulario> : FichaBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, new()
        where TFormulario : Formulario
    {
        /// <summary>
        /// Taken from the navigation parameters under the simple type name of TViewModel, and null
        /// when absent or of another type.
        /// </summary>
        protected TViewModel ViewModel;
        protected readonly IWService Service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        protected OutrasInformacoesFichaBase(IWService service, IImpressaoRelatorioService impressaoRelatorioService)
            : base(string.Empty)
        {
            Service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        private bool PodeImprimir(object arg)
        {
            // Also false when no form exists yet, since the null-conditional makes the test see
            // null.
            return Formulario?.To<Formulario>().ViewModelAbaSelecionada is IViewModelImprimir;
        }

        private void Imprimir(object obj)
        {
            var abaSelecionada = Formulario.To<Formulario>().ViewModelAbaSelecionada;

            // Each as-cast gives null when the tab lacks that interface, so a tab implementing
            // just one still reaches both calls.
            _impressaoRelatorioService.ImprimirRelatorio(abaSelecionada as IViewModelItemImprimirRelatorio);
            // The command parameter is expected to be the element that hosts the grid; any other
            // object is passed as null.
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(abaSelecionada as IViewModelImprimirGrid, obj as FrameworkElement);
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // Set before the base call, so ViewModel already holds the navigated value by the time
            // CriarFormulario passes it to the form.
            ViewModel = navigationParameters[typeof(TViewModel).Name] as TViewModel;
            base.OnParametroInformado(sender, navigationParameters);
            // Turns off the close confirmation for these screens after the base navigation work.
            DisableConfirmOnClose();
        }

        protected override void CriarFormulario()
        {
            // TFormulario needs a public constructor taking (TViewModel, IWService); without one,
            // Activator throws MissingMethodException.
            Formulario = (Activator.CreateInstance(typeof(TFormulario), ViewModel, Service) as IFormulario);
        }

        public ICommand ImprimirCommand { get; set; }
    }
}
