/*
 * View model for the purchase suggestion record screen, titled "Sugestão de compra".
 * CriarFormulario builds its form and passes this object in as the navigation. ImprimirCommand
 * works on whichever tab view model is selected on that form. The command is enabled only while
 * that tab implements IViewModelImprimir. Printing hands the same tab object to the report service
 * twice, once cast for a report and once cast for a grid print.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Input;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoCompraFichaViewModel : FichaBase<SugestaoCompraDto, SugestaoCompraViewModel>
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public ICommand ImprimirCommand { get; set; }

        public SugestaoCompraFichaViewModel(IImpressaoRelatorioService impressaoRelatorioService)
            : base("Sugestão de compra")
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            // The command parameter is passed to both delegates, and PodeImprimir is the
            // CanExecute check.
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        private bool PodeImprimir(object arg)
        {
            // If Formulario is null, the expression is null and the type test gives false, so the
            // command stays disabled.
            return Formulario?.To<Formulario>().ViewModelAbaSelecionada is IViewModelImprimir;
        }

        private void Imprimir(object obj)
        {
            var viewModelBase = Formulario.To<Formulario>().ViewModelAbaSelecionada;
            // Each call gets the tab cast with "as", so an interface the tab does not implement
            // arrives as null. The grid call also receives the command parameter as a
            // FrameworkElement, or null if it is not one.
            _impressaoRelatorioService.ImprimirRelatorio(viewModelBase as IViewModelItemImprimirRelatorio);
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(viewModelBase as IViewModelImprimirGrid, obj as System.Windows.FrameworkElement, null);
        }

        protected override void CriarFormulario()
        {
            // This ficha is passed as the NavigationBase that the form hands on to the tab's view
            // model.
            Formulario = new SugestaoCompraFormulario(this);
        }
    }
}
