/*
 * Hosts the goals record screen: it builds a MetaFormulario as its form and exposes a print
 * command that acts on whichever tab view model is selected. The command is enabled only for
 * printable tabs other than the per-seller one, which has its own grid and chart print commands.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Metas.ViewModels
{
    public class MetaFichaViewModel : FichaBase<PessoaDto, MetaPorVendedorViewModel>
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public MetaFichaViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base("Metas")
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        public ICommand ImprimirCommand { get; set; }

        private bool PodeImprimir(object arg)
        {
            // MetaPorVendedorViewModel implements IViewModelImprimir, so the second test is what
            // keeps this command disabled on the per-seller tab.
            return Formulario?.To<Formulario>().ViewModelAbaSelecionada is IViewModelImprimir &&
                   !(Formulario?.To<Formulario>()?.ViewModelAbaSelecionada is MetaPorVendedorViewModel);
        }

        private void Imprimir(object obj)
        {
            IViewModelBase viewModelBase = Formulario.To<Formulario>().ViewModelAbaSelecionada;
            // Both print calls run, and each receives the selected view model through an as-cast,
            // which yields null when it lacks that interface.
            _impressaoRelatorioService.ImprimirRelatorio(viewModelBase as IViewModelItemImprimirRelatorio);
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(viewModelBase as IViewModelImprimirGrid, obj as FrameworkElement);
        }

        protected override void CriarFormulario()
        {
            Formulario = new MetaFormulario(_impressaoRelatorioService);
        }
    }
}
