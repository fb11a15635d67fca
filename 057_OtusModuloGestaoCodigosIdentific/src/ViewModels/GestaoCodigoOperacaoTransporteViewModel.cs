/*
 * Defines the CIOT search tab: a thin tab wrapper titled "CIOT" and the search view model that
 * holds the date range, the result list and the grid lookup. Pesquisar hands the current range to
 * the callback received from the form, and results come back through SetarResultado into Itens.
 * RetornarItemSelecionado finds the grid named "SelecaoObjetos" inside a given element and reads
 * its selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.ViewModels;
using Prism.Commands;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.ViewModels
{
    public class CodigoIdentificadorOperacaoTransporteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CodigoIdentificadorOperacaoTransporteAbaViewModel(IViewModelDtoBase viewModel)
            : base("CIOT", "Gestão de CIOTs", viewModel)
        {
        }
    }

    public class CodigoIdentificadorOperacaoTransporteViewModel : ViewModelDtoBase<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>>
    {
        private readonly Action<DateTime, DateTime> _obterObjetos;

        /// <summary>
        /// Leaves _obterObjetos null and creates no PesquisarCommand.
        /// </summary>
        public CodigoIdentificadorOperacaoTransporteViewModel()
        {
        }

        public CodigoIdentificadorOperacaoTransporteViewModel(Action<DateTime, DateTime> obterObjetos)
            : base((IEnumerable<CodigoIdentificadorOperacaoTransporteDto>)null)
        {
            _obterObjetos = obterObjetos;
            // The default range is the current month, with both ends at midnight.
            DataInicial = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
            // DaysInMonth gives the last day, so a 30-day month ends on day 30 and a leap-year
            // February ends on day 29.
            DataFinal = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month));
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

        public IEnumerable<CodigoIdentificadorOperacaoTransporteDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public string NomeGridControl
        {
            get { return "SelecaoObjetos"; }
        }

        public CodigoIdentificadorOperacaoTransporteDto RetornarItemSelecionado(object obj)
        {
            // The selected grid row is converted to the DTO type, which is what the form's actions
            // expect.
            return ObterGrid(obj as FrameworkElement).SelectedItem.To<CodigoIdentificadorOperacaoTransporteDto>();
        }

        private GridControl ObterGrid(FrameworkElement view)
        {
            var visitor = new FrameworkElementVisitor<GridControl>(NomeGridControl);
            Visitor.Visit(view, visitor);
            // Throws when no element named SelecaoObjetos exists under the view. The form's
            // actions do not catch this exception.
            if (visitor.Property.IsNull()) throw new Exception($"{NomeGridControl} não encontrado");
            return visitor.Property;
        }

        public ICommand PesquisarCommand { get; set; }

        public void SetarResultado(IEnumerable<CodigoIdentificadorOperacaoTransporteDto> objetos)
        {
            Itens = objetos;
        }

        /// <summary>
        /// Intentionally does nothing when projected.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
