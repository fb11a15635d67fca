using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.GestaoArquivosSngpc.ViewModels
{
    /// <summary>
    /// ViewModel de pesquisa da GestaoArquivoSngpc
    /// </summary>
    public class SincronizacaoViewModel : ViewModelDtoBase<IEnumerable<ArquivoSngpcDto>>
    {
        /// <summary>
        /// Guarda uma referência para a ação que vai retornar os objetos.
        /// </summary>
        private readonly Action<DateTime, DateTime> _obterObjetos;

        /// <summary>
        /// Construtor.
        /// </summary>
        public SincronizacaoViewModel()
        {

        }
        /// <summary>
        /// Construtor.
        /// </summary>
        public SincronizacaoViewModel(Action<DateTime, DateTime> obterObjetos)
            : base(null)
        {
            _obterObjetos = obterObjetos;

            // The default range is the current month, for example from 1 to 30 when the current
            // month is April.
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // DaysInMonth gives the last day of the month, including 29 in a leap-year February.
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        /// <summary>
        /// Pesquisa.
        /// </summary>
        private void Pesquisar()
        {
            // The dates are passed exactly as set, so the range is not checked here for being in
            // order.
            _obterObjetos(DataInicial, DataFinal);
        }

        /// <summary>
        /// Obtém ou define data inicial da pesquisa.
        /// </summary>
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        /// <summary>
        /// Obtém ou define data final da pesquisa.
        /// </summary>
        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        /// <summary>
        /// Obtém ou define Itens.
        /// </summary>
        public IEnumerable<ArquivoSngpcDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Obtém nome da grid control.
        /// </summary>
        public string NomeGridControl
        {
            get
            {
                // Note: Deve ter o mesmo nome utilizado pela grid xaml da ficha.
                return "SelecaoObjetos";
            }
        }

        public IEnumerable<ArquivoSngpcDto> RetornarItensSelecionados(object obj)
        {
            // Only rows that are ArquivoSngpcDto are returned, and any other selected object is
            // skipped.
            return ObterGrid(obj as FrameworkElement).SelectedItems.OfType<ArquivoSngpcDto>();
        }

        /// <summary>
        /// Obtém o grid.
        /// </summary>
        /// <param name="view">View que contém o grid.</param>
        /// <returns>Devolve grid.</returns>
        private GridControl ObterGrid(FrameworkElement view)
        {
            FrameworkElementVisitor<GridControl> visitante = new FrameworkElementVisitor<GridControl>(NomeGridControl);
            Visitor.Visit(view, visitante);
            // The exception is thrown when the visitor finds no grid with this name under the
            // view.
            if (visitante.Property.IsNull()) throw new Exception(string.Format("{0} não encontrado", NomeGridControl));
            return visitante.Property;
        }

        ICommand _pesquisarCommand;
        public ICommand PesquisarCommand
        {
            get { return _pesquisarCommand; }
            set { _pesquisarCommand = value; }
        }

        public void SetarResultado(IEnumerable<ArquivoSngpcDto> objetos)
        {
            // Items are replaced as a whole, and null clears the grid.
            this.Itens = objetos;
        }

        /// <summary>
        /// Esse método é usado para dentro de uma ficha quando o parent viewmodel for setado projetado do lado do cliente.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
