/*
 * Shared base for the price-change forms. It keeps the service and the result callback for
 * subclasses, owns a filter combo view model, and binds CalcularCommand to the subclass's
 * asynchronous CalcularPreco, with PodeCalcularPreco as its enabling check.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Filtros;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public abstract class TipoViewModel : ViewModelValidationBase
    {
        protected readonly IWService Service;
        /// <summary>
        /// Receives the list view model built from the server result, so the host can show it.
        /// </summary>
        protected readonly Action<ItensViewModel> Callback;

        protected TipoViewModel(IWService service, Action<ItensViewModel> callback)
        {
            Service = service;
            Callback = callback;
            // The filter is created here and disposed in Dispose.
            Filtro = new FiltroComboBoxViewModel(true, false);
            // CalcularPreco and PodeCalcularPreco are virtual calls made from the base
            // constructor, so overrides must not depend on subclass constructor state.
            CalcularCommand = new AsyncCommand<object>(CalcularPreco, PodeCalcularPreco);
        }

        public ICommand CalcularCommand { get; set; }

        public FiltroComboBoxViewModel Filtro
        {
            get { return GetProperty(() => Filtro); }
            set { SetProperty(() => Filtro, value); }
        }

        protected abstract bool PodeCalcularPreco(object arg);

        protected abstract System.Threading.Tasks.Task CalcularPreco(object arg);

        public override void Dispose()
        {
            // The filter owned by this class is released before the base cleanup.
            Filtro.Dispose();
            base.Dispose();
        }
    }
}
