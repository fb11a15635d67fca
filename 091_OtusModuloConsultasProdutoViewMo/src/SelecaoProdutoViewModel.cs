/*
 * Lets the user pick from a grid which product DTOs to query. RetornarItensSelecionados uses a
 * FrameworkElementVisitor to search the view passed to it for the GridControl named
 * "SelecaoProduto". It then reads that grid's selected ConsultaProdutoDto rows. When none are
 * selected, it asks whether all products should be queried.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class SelecaoProdutoViewModel : ViewModelDtoBase<IEnumerable<ConsultaProdutoDto>>
    {
        public SelecaoProdutoViewModel()
        {

        }

        public SelecaoProdutoViewModel(IEnumerable<ConsultaProdutoDto> produtos) : base(produtos)
        {

        }


        public override void ProjectedAsViewModel()
        {

        }

        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        public IEnumerable<ConsultaProdutoDto> RetornarItensSelecionados(object obj)
        {
            var itensSelecionados = ObterGrid(obj as FrameworkElement).SelectedItems.OfType<ConsultaProdutoDto>().ToListEmptyWhenNull();
            // With nothing selected, Yes returns the whole Dto list, and any other answer returns
            // the empty list, so the caller gets nothing to query.
            if (!itensSelecionados.Any())
            {
                if (DialogoFactory.MostrarDialogoSimNao("Consultar todos os produtos?") == MessageBoxResult.Yes) return Dto;
                return itensSelecionados;
            }
            return itensSelecionados;
        }

        public string NomeGridControl
        {
            get { return "SelecaoProduto"; }
        }

        private GridControl ObterGrid(FrameworkElement view)
        {
            var visitorFrameworkGrid = new FrameworkElementVisitor<GridControl>(NomeGridControl);
            Visitor.Visit(view, visitorFrameworkGrid);
            // A view without a grid of that name throws, so the caller gets an error instead of an
            // empty selection.
            if (visitorFrameworkGrid.Property.IsNull()) throw new System.Exception(string.Format("{0} não encontrado", NomeGridControl));
            return visitorFrameworkGrid.Property;
        }
    }
}
