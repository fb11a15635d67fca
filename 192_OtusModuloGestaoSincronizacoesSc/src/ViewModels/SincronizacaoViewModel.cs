/*
 * Tab view model that holds the search date range, the loaded synchronization objects and access
 * to the rows selected in its grid. Its search command calls the delegate received at construction
 * with the current dates. Results arrive later through SetarResultado, which replaces Itens.
 * Selected rows are found by visiting the view's elements for a GridControl named by
 * NomeGridControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoSincronizacoesScanntech.ViewModels
{
    public class SincronizacaoViewModel : ViewModelDtoBase<IEnumerable<ObjetoSincronizacaoScanntechDto>>
    {
        #region Campos

		private readonly Action<DateTime, DateTime> _obterObjetos;

        #endregion Campos

        /// <summary>
        /// With this constructor _obterObjetos and PesquisarCommand stay null and the dates keep
        /// their default value.
        /// </summary>
        public SincronizacaoViewModel()
        {            
        }

        public SincronizacaoViewModel(Action<DateTime, DateTime> obterObjetos)
            : base(default(IEnumerable<ObjetoSincronizacaoScanntechDto>))
        {
			_obterObjetos = obterObjetos;

            // The default range is the current calendar month. For February 2024, DaysInMonth
            // returns 29, so the range is 1 to 29 February, both at midnight.
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
			PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        private void Pesquisar()
        {
			_obterObjetos(DataInicial, DataFinal);
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public IEnumerable<ObjetoSincronizacaoScanntechDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public string NomeGridControl
        {
            get { return "SelecaoObjetos"; }
        }

        public IEnumerable<ObjetoSincronizacaoScanntechDto> RetornarItensSelecionados(object obj)
        {
            // OfType drops nulls and any selected item that is not a synchronization DTO.
            return ObterGrid(obj as FrameworkElement).SelectedItems.OfType<ObjetoSincronizacaoScanntechDto>();
        }

        private GridControl ObterGrid(FrameworkElement view)
        {
            var visitor = new FrameworkElementVisitor<GridControl>(NomeGridControl);
            Visitor.Visit(view, visitor);
            // A view without the named grid is reported as an exception, not as an empty
            // selection.
            if (HelperObject.IsNull(visitor.Property))
            {
                throw new Exception(string.Format("{0} não encontrado", NomeGridControl));
            }
            return visitor.Property;
        }

        public ICommand PesquisarCommand { get; set; }

        /// <summary>
        /// Replaces the whole list instead of merging, so each search shows only its own results.
        /// </summary>
        public void SetarResultado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos)
        {
            Itens = objetos;
        }

		public override void ProjectedAsViewModel()
		{			
		}
    }
}
