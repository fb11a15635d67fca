/*
 * Holds the behaviour shared by the paged grid detail screens: a result list, page counters,
 * search and print commands, and commands that save and restore the grid's column layout as XML
 * files. Subclasses supply the report titles, the grid tag, the layout folder and default file
 * name, and the search itself. Layout commands receive the view element as their parameter, and
 * ObterGrid finds the grid inside it by TagProperty, so every layout action depends on that tag
 * matching the grid in the view. Only the constructor that takes the print service sets the
 * commands and the 100-record page size.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Microsoft.Win32;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Style.GridControls;
using MelriRa.Infrastructure.Crosscutting.Visitor;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel
{
    public abstract class BaseDetalheViewModel<TDto> : ViewModelValidationBase, IViewModelBase, IViewModelImprimirGrid, IViewModelImprimir, IGridControlPesquisa where TDto : class
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public abstract string TituloRelatorio { get; }

        public abstract string SubTituloRelatorio { get; }

        /// <summary>
        /// Page number of the next request; Pesquisar resets it to 1 and subclasses advance it
        /// after each page arrives.
        /// </summary>
        public short Pagina { get; protected set; } = 1;

        public abstract string TagProperty { get; }

        public abstract string NomeArquivoLayoutPadrao { get; }

        /// <summary>
        /// Retorna o caminho da pasta que contem os arquivos com os layouts.
        /// </summary>
        public abstract string ObterPastaLayout();

        /// <summary>
        /// Código para executar a pesquisa.
        /// </summary>
        public abstract void ExecutarPesquisa();

        protected BaseDetalheViewModel()
        {
        }

        protected BaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;

            PesquisarCommand = new DelegateCommand(Pesquisar);
            ImprimirCommand = new DelegateCommand<object>(ImprimirExportar);

            CarregarLayoutCommand = new DelegateCommand<object>(CarregarLayout);
            SalvarLayoutCommand = new DelegateCommand<object>(SalvarLayout);
            CarregarLayoutPadraoCommand = new DelegateCommand<object>(CarregarLayoutPadrao);
            DefinirLayoutPadraoCommand = new DelegateCommand<object>(DefinirLayoutPadrao);

            RegistrosPorPagina = 100;
        }

        #region ICommands

        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        public ICommand CarregarLayoutCommand { get; set; }
        public ICommand SalvarLayoutCommand { get; set; }
        public ICommand CarregarLayoutPadraoCommand { get; set; }
        public ICommand DefinirLayoutPadraoCommand { get; set; }

        public ICommand ScrollChangedCommand { get; set; }

        #endregion ICommands

        #region Propriedades

        public int RegistrosPorPagina
        {
            get { return GetProperty(() => RegistrosPorPagina); }
            set { SetProperty(() => RegistrosPorPagina, value); }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public Lista<TDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Clearing the list and resetting the page before ExecutarPesquisa keeps results from an
        /// earlier search from mixing with the new first page.
        /// </summary>
        private void Pesquisar()
        {
            Lista.Limpar();
            Pagina = 1;

            ExecutarPesquisa();
        }

        private void ImprimirExportar(object obj)
        {
            // The command parameter is the view; it is passed on as a FrameworkElement, or as null
            // when it is not one.
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement);
        }

        private void CarregarLayout(object obj)
        {
            string arquivo = SelecionarArquivo();
            CarregarLayout(arquivo, obj);
        }

        /// <summary>
        /// An empty name means the dialog was cancelled or no default layout exists, so nothing is
        /// loaded. Any exception raised while opening the file, finding the grid or restoring the
        /// layout is shown in a dialog instead of propagating.
        /// </summary>
        private void CarregarLayout(string nomeArquivo, object obj)
        {
            try
            {
                if (string.IsNullOrEmpty(nomeArquivo))
                {
                    return;
                }

                FileStream stream = new FileStream(nomeArquivo, FileMode.Open);

                FrameworkElement view = obj as FrameworkElement;
                GridControl gridControl = ObterGrid(view);

                gridControl.RestoreLayoutFromStream(stream);
                stream.Close();

                // Refreshes the view, the grid and the grid's view after the restore so the
                // restored columns are drawn at once.
                view.UpdateLayout();
                gridControl.UpdateLayout();
                gridControl.View.UpdateLayout();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Opens a single-file XML picker in the layout folder. FileName stays empty when the user
        /// cancels, which CarregarLayout treats as nothing to load.
        /// </summary>
        private string SelecionarArquivo()
        {
            OpenFileDialog open = new OpenFileDialog();
            open.InitialDirectory = ObterPastaLayout();
            open.Multiselect = false;
            open.Filter = "XML | *.xml";
            open.ShowDialog();

            return open.FileName;
        }

        /// <summary>
        /// After a yes answer, writes the grid's current layout to the default file;
        /// FileMode.Create replaces any existing file.
        /// </summary>
        private void DefinirLayoutPadrao(object obj)
        {
            MessageBoxResult resultado = DialogoFactory.MostrarDialogoSimNao("Definir layout atual como padrão?");
            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            string nomeArquivoPadrao = ObterNomeArquivoLayoutPadrao();
            SalvarArquivo(nomeArquivoPadrao, obj);
        }

        /// <summary>
        /// Example: for the CT-e screen this yields the CTes layout folder combined with
        /// ConhecimentosTransporteEletronico.xml.
        /// </summary>
        private string ObterNomeArquivoLayoutPadrao()
        {
            return Path.Combine(ObterPastaLayout(), NomeArquivoLayoutPadrao);
        }

        private void CarregarLayoutPadrao(object obj)
        {
            var nomeArquivo = ObterArquivoLayoutPadrao();
            CarregarLayout(nomeArquivo, obj);
        }

        /// <summary>
        /// Returns an empty name when no default has been saved yet, so loading the default does
        /// nothing instead of failing.
        /// </summary>
        private string ObterArquivoLayoutPadrao()
        {
            string nomeArquivo = ObterNomeArquivoLayoutPadrao();
            if (File.Exists(nomeArquivo))
            {
                return nomeArquivo;
            }

            return string.Empty;
        }

        private void SalvarLayout(object obj)
        {
            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.InitialDirectory = ObterPastaLayout();
                saveDialog.Filter = "XML | *.xml";
                saveDialog.ShowDialog();

                SalvarArquivo(saveDialog.FileName, obj);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Blank names are skipped, which covers a cancelled save dialog.
        /// </summary>
        private void SalvarArquivo(string nomeArquivo, object obj)
        {
            if (string.IsNullOrWhiteSpace(nomeArquivo)) return;

            FileStream stream = new FileStream(nomeArquivo, FileMode.Create);
            GridControl gridControl = ObterGrid(obj as FrameworkElement);
            gridControl.SaveLayoutToStream(stream);
            stream.Close();
        }

        /// <summary>
        /// Walks the view's element tree with a visitor that looks for a GridControl matching
        /// TagProperty, and returns what the visitor recorded.
        /// </summary>
        private GridControl ObterGrid(FrameworkElement view)
        {
            FrameworkElementVisitor<GridControl> visitor = new FrameworkElementVisitor<GridControl>(TagProperty);
            Visitor.Visit(view, visitor);

            return visitor.Property;
        }

        /// <summary>
        /// Hook for subclasses to set their defaults; empty here.
        /// </summary>
        public virtual void ProjectedAsViewModel() { }

        /// <summary>
        /// Chamado após o ProjectsAs da interface.
        /// Geralmente onde roda algum projectsAs interno como por exemplo uma lista ou um gerenciador ou popular combo, etc...
        /// </summary>
        public virtual void ProjectedAsListaViewModel()
        {
            // Forwards to ProjectedAsViewModel, so subclasses that override only that hook get
            // their defaults on either projection path.
            ProjectedAsViewModel();
        }

        /// <summary>
        /// Disposes the result list before the base class.
        /// </summary>
        public override void Dispose()
        {
            Lista?.Dispose();
            Lista = null;

            base.Dispose();
        }

        #endregion Métodos
    }
}
