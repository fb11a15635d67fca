/*
 * Backs the synchronization tab. It holds a search date range, forwards it to the search action
 * supplied by the form, and receives the resulting sales list through SetarResultado. Selected
 * rows are read directly from the DevExpress grid named by NomeGridControl, found by walking the
 * view's element tree. This lets the form requeue exactly what the user highlighted.
 */
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Filtro;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class SincronizacaoViewModel : ViewModelDtoBase<IEnumerable<VendaSincronizacaoGalsazaProDto>>
    {
        private readonly Action<DateTime, DateTime> _obterObjetos;

        /// <summary>
        /// With this constructor no search action or command is set.
        /// </summary>
        public SincronizacaoViewModel()
        {
        }

        public SincronizacaoViewModel(Action<DateTime, DateTime> obterObjetos) : base(null)
        {
            _obterObjetos = obterObjetos;
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The default range covers the whole current month; in a 30-day month, DataFinal is
            // day 30 at midnight.
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        /// <summary>
        /// No range check is done here, unlike the retroactive tab.
        /// </summary>
        private void Pesquisar()
        {
            _obterObjetos(DataInicial, DataFinal);
        }

        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            set => SetProperty(() => DataInicial, value);
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value);
        }

        /// <summary>
        /// Replaced by SetarResultado when a search completes; SetProperty raises change
        /// notification so the grid refreshes.
        /// </summary>
        public IEnumerable<VendaSincronizacaoGalsazaProDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        /// <summary>
        /// Must match the name given to the grid in the view, or ObterGrid throws.
        /// </summary>
        public string NomeGridControl => "SelecaoObjetos";

        public IEnumerable<VendaSincronizacaoGalsazaProDto> RetornarItensSelecionados(object obj)
        {
            // OfType keeps only selected rows that are sales DTOs and skips any other selected
            // objects.
            return ObterGrid(obj as FrameworkElement).SelectedItems.OfType<VendaSincronizacaoGalsazaProDto>();
        }

        private DevExpress.Xpf.Grid.GridControl ObterGrid(FrameworkElement view)
        {
            // The visitor searches the element tree below the given view for a GridControl with
            // the configured name.
            var visitor = new FrameworkElementVisitor<DevExpress.Xpf.Grid.GridControl>(NomeGridControl);
            view.Visit(visitor);
            if (visitor.Property.IsNull())
                throw new Exception(NomeGridControl + " nao encontrado");
            return visitor.Property;
        }

        public ICommand PesquisarCommand { get; set; }

        public void SetarResultado(IEnumerable<VendaSincronizacaoGalsazaProDto> objetos)
        {
            Itens = objetos;
        }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
