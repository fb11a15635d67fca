/*
 * Hosts the customer relationship (CRM) record screen: it builds a RelacionamentoClienteFormulario
 * over an empty RelacionamentoClienteDto and offers a print command that acts on whichever tab the
 * form has selected. The command is enabled only while that tab's view model implements
 * IViewModelImprimir. Printing goes through the injected IImpressaoRelatorioService, which is
 * asked for both a report print and a grid print of the selected tab.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacionamentoClientes.ViewModels;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class RelacionamentoClienteFichaViewModel : FichaBase<RelacionamentoClienteDto, SelecaoClienteViewModel>
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public RelacionamentoClienteFichaViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base("Gestão de relacionamento (CRM)")
        {
            _impressaoRelatorioService = impressaoRelatorioService;

            // PodeImprimir is the CanExecute check, so the print button follows the currently
            // selected tab.
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        private bool PodeImprimir(object arg)
        {
            // When Formulario is null the null-conditional makes the whole expression null, so the
            // type test yields false and printing stays disabled.
            return Formulario?.To<Formulario>().ViewModelAbaSelecionada is IViewModelImprimir;
        }

        private void Imprimir(object obj)
        {
            var viewModelSelecionada = Formulario.To<Formulario>().ViewModelAbaSelecionada;

            //Imprime o relatório da aba selecionada, de acordo com a forma de impressão que ela suporta
            _impressaoRelatorioService.ImprimirRelatorio(viewModelSelecionada as IViewModelItemImprimirRelatorio);
            // Both calls always run; each `as` cast gives null for the interface the selected tab
            // does not implement, and obj is the command parameter cast to a FrameworkElement for
            // the grid print.
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(viewModelSelecionada as IViewModelImprimirGrid, obj as System.Windows.FrameworkElement);
        }

        protected override void CriarFormulario()
        {
            // Each new form starts from a fresh, empty RelacionamentoClienteDto and gets this
            // ficha as its owner.
            Formulario = new RelacionamentoClienteFormulario(new RelacionamentoClienteDto(), this);
        }

        public ICommand ImprimirCommand { get; set; }
    }
}
