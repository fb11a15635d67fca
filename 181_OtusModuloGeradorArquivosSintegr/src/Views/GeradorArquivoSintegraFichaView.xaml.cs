/*
 * Code-behind for the Sintegra ficha view; it only loads the XAML through InitializeComponent.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.GeradorArquivosSintegra.Views
{
    /// <summary>
    /// Interaction logic for GeradorArquivoSintegraFichaView.xaml
    /// </summary>
    public partial class GeradorArquivoSintegraFichaView : UserControl
    {
        public GeradorArquivoSintegraFichaView()
        {
            InitializeComponent();
        }
    }
}
