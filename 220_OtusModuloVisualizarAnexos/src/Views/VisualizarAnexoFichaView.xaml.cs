/*
 * Code-behind for the attachment form view; its constructor only loads the XAML-defined layout via
 * InitializeComponent.
 */
using System.Windows.Controls;
using Otus.Modulo.VisualizarAnexos.ViewModels;

namespace Otus.Modulo.VisualizarAnexos.Views
{
    /// <summary>
    /// Interaction logic for VisualizarAnexoFichaView.xaml
    /// </summary>
    public partial class VisualizarAnexoFichaView : UserControl
    {
        public VisualizarAnexoFichaView()
        {
            InitializeComponent();
        }
    }
}
