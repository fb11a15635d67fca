/*
 * Code-behind for the record-correction view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ConsultasProdutoIMendes.Views
{
    public partial class CorrigirCadastroFichaView : UserControl
    {
        public CorrigirCadastroFichaView()
        {
            InitializeComponent();
        }
    }
}
