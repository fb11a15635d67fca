/*
 * Abstract base for detail view models that show a Lista<TDto> and print it as a grid report or a
 * chart. The constructor that takes the print service wires the search, print and chart commands.
 * The search command clears the list, resets Pagina to 1 and then calls ExecutarPesquisa, which
 * each subclass implements to fill Lista. Grid printing hands this view model and the clicked
 * element to ImpressaoRelatorioService, while chart printing goes through the service from
 * DadosSistema with TagProperty and TituloRelatorio.
 */
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using DevExpress.Mvvm;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel
{
    public abstract class BaseDetalheViewModel<TDto> : ViewModelValidationBase, IViewModelBase, IViewModelImprimirGrid, IViewModelImprimir, IGridControlPesquisa where TDto : class
    {
        public short Pagina { get; protected set; } = 1;
        public readonly IImpressaoRelatorioService ImpressaoRelatorioService;

        /// <summary>
        /// Leaves ImpressaoRelatorioService and every command null and RegistrosPorPagina unset, so
        /// a subclass using it cannot run search or printing from these commands.
        /// </summary>
        protected BaseDetalheViewModel()
        {}
        
        protected BaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService)
        {
            ImpressaoRelatorioService = impressaoRelatorioService;
            PesquisarCommand = new DelegateCommand(Pesquisar);
            // The print command is enabled only when the subclass's PodeImprimirExportar returns
            // true; the chart command defaults to always enabled.
            ImprimirCommand = new DelegateCommand<object>(ImprimirExportar, PodeImprimirExportar);
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico, PodeImprimirGrafico);
            RegistrosPorPagina = 30;
        }
        
        public abstract bool PodeImprimirExportar(object arg);
        public virtual bool PodeImprimirGrafico(object arg) => true;
        public abstract string TituloRelatorio { get; }
        public abstract string SubTituloRelatorio { get; }
        public abstract string TagProperty { get; }
        public abstract string NomeArquivoLayoutPadrao { get; }
        public abstract void ExecutarPesquisa();

        public void ImprimirGrafico(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagProperty, TituloRelatorio);
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand ImprimirGraficoCommand { get; set; }
        /// <summary>
        /// ScrollChangedCommand is not assigned here, so it stays null unless a subclass sets it.
        /// </summary>
        public ICommand ScrollChangedCommand { get; set; }

        public int RegistrosPorPagina
        {
            get { return GetProperty(() => RegistrosPorPagina); }
            set { SetProperty(() => RegistrosPorPagina, value); }
        }

        public bool Retrato
        {
            // Always false, so the grid report is never marked as portrait by this base.
            get { return false; }
        }
        public Lista<TDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }
        /// <summary>
        /// Lista is used without a null check, so it must be set before the search command runs;
        /// Pagina is reset before ExecutarPesquisa so the new search starts from page 1.
        /// </summary>
        private void Pesquisar()
        {
            Lista.Limpar();
            Pagina = 1;
            ExecutarPesquisa();
        }

        public virtual void ImprimirExportar(object obj)
        {
            // If obj is not a FrameworkElement, null is passed as the element.
            ImpressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement, null);
        }

        public virtual void ProjectedAsViewModel()
        {}

        /// <summary>
        /// By default the list projection does the same as ProjectedAsViewModel, which is empty
        /// here.
        /// </summary>
        public virtual void ProjectedAsListaViewModel()
        {
            ProjectedAsViewModel();
        }

        /// <summary>
        /// The list is disposed and released before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            Lista?.Dispose();
            Lista = null;
            base.Dispose();
        }
    }
}
