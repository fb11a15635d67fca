/*
 * Code-behind for the module's main view, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SubstituicoesMateriaPrima.Views
{
    public partial class SubstituicoesMateriaPrimaView:UserControl
    {
        public SubstituicoesMateriaPrimaView()
        {
            InitializeComponent();
        }
    }
}
