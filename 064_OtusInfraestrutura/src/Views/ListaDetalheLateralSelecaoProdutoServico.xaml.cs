/*
 * Code-behind for a grid of product and service rows with a collapsible side panel that
 * ExibirCommand toggles. Its handlers turn PrecoVenda cell edits into AlterouPrecoVendaEvent and
 * row double-clicks into SolicitouEdicaoItemEvent, both published through the publisher returned
 * by DadosSistema.GetEventPublisher, so other code can react without holding this view. Pressing
 * Home focuses the first unpinned visible column, then resets the grid's horizontal scroll on a
 * queued dispatcher call.
 */
namespace Otus.Infraestrutura.Views
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.Grid;
    using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Style.ListViews;
    using Events;
    using Models;
    using DependencyObject = System.Windows.DependencyObject;

    /// <summary>
    /// Lógica interna para ListaDetalheLateralSelecaoProdutoServico.xaml
    /// </summary>
    public partial class ListaDetalheLateralSelecaoProdutoServico
    {
        public ListaDetalheLateralSelecaoProdutoServico()
        {
            InitializeComponent();

            // ExibirCommand can only be attached to kbdExibir after InitializeComponent has built
            // the named elements.
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var transformer = btnDetalhes.RenderTransform as RotateTransform;
            if (transformer == null)
                return;

            if (Math.Abs(transformer.Angle) <= 0)
                {
                    DetalheLateral.Width = 500;
                    transformer.Angle += 180;
                }
                else
                {
                    DetalheLateral.Width = 35;
                    transformer.Angle = 0;
                }
        }

        public ICommand ExibirCommand { get; set; }

        private void TableView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only edits to PrecoVenda are forwarded. A null column or any other field stops here.
            if (e.Column == null || e.Column.FieldName != "PrecoVenda")
                return;

            // A row that is not a ProdutoServicoResumoDto casts to null and publishes nothing.
            var row = e.Row as ProdutoServicoResumoDto;

            if (HelperObject.IsNotNull(row))
            {
                DadosSistema.GetEventPublisher().Publish(new AlterouPrecoVendaEvent(row));
            }
        }

        private void TableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // The grid is reached through the TableView that raised the event, and the clicked row
            // handle is resolved to its data item.
            var item = ((sender as TableView).Grid as GridControl).GetRow(e.HitInfo.RowHandle) ;
            var row = item as ProdutoServicoResumoDto;

            if (item != null)
            {
                DadosSistema.GetEventPublisher().Publish(new SolicitouEdicaoItemEvent(row));
            }
        }

        private void GridControl_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Home is handled here. Ctrl+Home with exactly the Control modifier is left to
            // the grid, while Home with Shift or other modifiers still continues.
            if (e.Key != Key.Home)
                return;
            
            if (e.Key == Key.Home && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                return;

            var grid = sender as GridControl;
            var view = grid?.View as TableView;
            if (view == null)
                return;

            // Primeira coluna visível que não é fixa (ou a primeira visível, se não houver outra)
            var firstColumn = view.VisibleColumns.FirstOrDefault(c => c.Fixed == FixedStyle.None)
                              ?? view.VisibleColumns.FirstOrDefault();
            if (firstColumn != null)
                view.FocusedColumn = firstColumn;

            // Garante que o ScrollViewer esteja no início na próxima passagem de layout
            grid.Dispatcher.BeginInvoke(new Action(() =>
            {
                // FindDescendant returns the first ScrollViewer found breadth-first, which is the
                // one nearest the grid root.
                var sv = FindDescendant<ScrollViewer>(grid);
                if (sv != null)
                {
                    sv.ScrollToHorizontalOffset(0);
                    sv.UpdateLayout();
                }
            }), System.Windows.Threading.DispatcherPriority.Input);

            // Marking the key handled stops the grid and its parents from also processing this
            // Home press.
            e.Handled = true;
        }
        
        /// <summary>
        /// Breadth-first search of the visual tree below root. The root itself is never tested, and
        /// the shallowest match wins. Returns null for a null root or when nothing matches.
        /// </summary>
        private static T FindDescendant<T>(DependencyObject root) where T : DependencyObject
        {
            if (root == null) return null;
            var queue = new System.Collections.Generic.Queue<DependencyObject>();
            queue.Enqueue(root);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    if (child is T match)
                        return match;

                    queue.Enqueue(child);
                }
            }

            return null;
        }
    }
}
