/*
 * Code-behind for the point-of-sale view: it turns off DevExpress grid threading checks and
 * refreshes the input-binding grid once loaded.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Otus.Modulo.PontoDeVendas.Views
{
    public partial class PontoDeVendaView : UserControl
    {
        public PontoDeVendaView()
        {
            InitializeComponent();
            // This static setting applies to every DevExpress grid in the process.
            DXGridDataController.DisableThreadingProblemsDetection = true;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            grdInputBindings.Items.Refresh();
        }
    }
}
