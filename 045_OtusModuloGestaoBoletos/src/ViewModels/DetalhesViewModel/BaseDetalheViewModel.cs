/*
 * Forms the abstract base for grid-based detail view models. It gives them a paged Lista with
 * search, printing or export through IImpressaoRelatorioService, and saving and restoring grid
 * layouts as XML. The commands are created only by the constructor that takes the print service.
 * Each layout command receives a FrameworkElement, and ObterGrid searches it for the GridControl
 * that matches TagProperty. A default layout per screen lives in a LayoutsGestaoBoleto folder
 * beside the running executable, under the name NomeArquivoLayoutPadrao.
 */
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Microsoft.Win32;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoBoletos.Interfaces;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoBoletos.ViewModels.DetalhesViewModel
{
    public abstract class BaseDetalheViewModel<TDto> : ViewModelValidationBase,
                                    IViewModelImprimirGrid, IGridControlPesquisa where TDto : class
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        public short Pagina { get; protected set; } = 1;

        /// <summary>
        /// With this constructor, all commands and the print service stay unset.
        /// </summary>
        protected BaseDetalheViewModel()
        { }

        protected BaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            PesquisarCommand = new DevExpress.Mvvm.DelegateCommand(Pesquisar);
            ImprimirCommand = new DevExpress.Mvvm.DelegateCommand<object>(ImprimirExportar);
            CarregarLayoutCommand = new DevExpress.Mvvm.DelegateCommand<object>(CarregarLayout);
            SalvarLayoutCommand = new DevExpress.Mvvm.DelegateCommand<object>(SalvarLayout);
            CarregarLayoutPadraoCommand = new DevExpress.Mvvm.DelegateCommand<object>(CarregarLayoutPadrao);
            DefinirLayoutPadraoCommand = new DevExpress.Mvvm.DelegateCommand<object>(DefinirLayoutPadrao);
            // Starts at 100 records per page.
            RegistrosPorPagina = 100;
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand CarregarLayoutCommand { get; set; }
        public ICommand SalvarLayoutCommand { get; set; }
        public ICommand CarregarLayoutPadraoCommand { get; set; }
        public ICommand DefinirLayoutPadraoCommand { get; set; }
        public ICommand ScrollChangedCommand { get; set; }

        public int RegistrosPorPagina
        {
            get { return GetProperty(() => RegistrosPorPagina); }
            set { SetProperty(() => RegistrosPorPagina, value); }
        }

        /// <summary>
        /// A fixed value of false, used for the report orientation.
        /// </summary>
        public bool Retrato => false;
        public abstract string TituloRelatorio { get; }
        public abstract string SubTituloRelatorio { get; }
        public abstract string TagProperty { get; }

        public Lista<TDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public abstract string NomeArquivoLayoutPadrao { get; }

        /// <summary>
        /// Clears the list and returns to page 1 before the derived search runs, so a new search
        /// never appends to old results. Lista must already exist.
        /// </summary>
        public virtual void Pesquisar()
        {
            Lista.Limpar();
            Pagina = 1;
            ExecutarPesquisa();
        }

        public abstract void ExecutarPesquisa();

        private void ImprimirExportar(object obj)
        {
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement);
        }

        private void CarregarLayout(object obj)
        {
            // A cancelled dialog returns an empty name, and the overload then returns without
            // doing anything.
            var nomeArquivo = SelecionarArquivo();
            CarregarLayout(nomeArquivo, obj);
        }

        /// <summary>
        /// Shared by the manual load and the default-layout load. An empty name is a silent no-op.
        /// The stream is closed after the restore, and then the root, the grid and its view are
        /// re-laid out. Any exception is shown as a dialog message.
        /// </summary>
        private void CarregarLayout(string nomeArquivo, object obj)
        {
            try
            {
                if (string.IsNullOrEmpty(nomeArquivo))
                    return;
                var arquivo = new FileStream(nomeArquivo, FileMode.Open);
                var root = obj as FrameworkElement;
                GridControl grid = this.ObterGrid(root);
                grid.RestoreLayoutFromStream(arquivo);
                arquivo.Close();
                root.UpdateLayout();
                grid.UpdateLayout();
                grid.View.UpdateLayout();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private string SelecionarArquivo()
        {
            // The dialog result is ignored, and the caller relies on FileName being empty on
            // cancel.
            var arquivo = new OpenFileDialog { InitialDirectory = Directory.GetCurrentDirectory(), Multiselect = false, Filter = "XML | *.xml" };
            arquivo.ShowDialog();
            return arquivo.FileName;
        }

        /// <summary>
        /// Asks for confirmation and then writes the current grid layout over the default file.
        /// </summary>
        private void DefinirLayoutPadrao(object obj)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Definir layout atual como padrão?") != MessageBoxResult.Yes)
                return;

            this.SalvarArquivo(this.ObterNomeArquivoLayoutPadrao(), obj);
        }

        private string ObterPastaLayoutPadrao()
        {
            // Resolves the folder next to the process's main module and creates it on first use.
            var pastaLayoutPadrao = Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "LayoutsGestaoBoleto");
            if (!Directory.Exists(pastaLayoutPadrao))
                Directory.CreateDirectory(pastaLayoutPadrao);
            return pastaLayoutPadrao;
        }

        private string ObterNomeArquivoLayoutPadrao() => Path.Combine(ObterPastaLayoutPadrao(), NomeArquivoLayoutPadrao);

        private void CarregarLayoutPadrao(object obj)
        {
            this.CarregarLayout(this.ObterArquivoLayoutPadrao(), obj);
        }

        /// <summary>
        /// Returns an empty string when no default has been saved yet, which makes
        /// CarregarLayoutPadrao do nothing.
        /// </summary>
        private string ObterArquivoLayoutPadrao()
        {
            var nomeArquivoLayoutPadrao = this.ObterNomeArquivoLayoutPadrao();
            if (!File.Exists(nomeArquivoLayoutPadrao))
                return string.Empty;

            return nomeArquivoLayoutPadrao;
        }

        private void SalvarLayout(object obj)
        {
            try
            {
                // On cancel, FileName is empty and SalvarArquivo returns. Exceptions raised while
                // saving are shown as a dialog.
                var arquivo = new SaveFileDialog { InitialDirectory = Directory.GetCurrentDirectory(), Filter = "XML | *.xml" };
                arquivo.ShowDialog();

                this.SalvarArquivo(arquivo.FileName, obj);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Blank or whitespace names are ignored. FileMode.Create creates the file or truncates an
        /// existing one.
        /// </summary>
        private void SalvarArquivo(string nomeArquivo, object obj)
        {
            if (string.IsNullOrWhiteSpace(nomeArquivo))
                return;
            var arquivo = new FileStream(nomeArquivo, FileMode.Create);
            var gridControl = this.ObterGrid(obj as FrameworkElement);
            gridControl.SaveLayoutToStream(arquivo);
            arquivo.Close();
        }

        private GridControl ObterGrid(FrameworkElement view)
        {
            // Walks the visual tree from the given element with a visitor keyed on TagProperty and
            // returns the GridControl that the visitor holds.
            var visitany = new FrameworkElementVisitor<GridControl>(TagProperty);
            Visitor.Visit(view, visitany);
            return visitany.Property;
        }

        public virtual void ProjectedAsViewModel()
        {

        }

        /// <summary>
        /// By default the list projection reuses the single-item projection.
        /// </summary>
        public virtual void ProjectedAsListaViewModel() => ProjectedAsViewModel();

        /// <summary>
        /// Disposes the list and clears it before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            Lista?.Dispose();
            Lista = null;
            base.Dispose();
        }
    }

}
