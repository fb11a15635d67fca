/*
 * Code-behind that only loads the XAML markup; Prism navigation resolves this view by its
 * registered type name.
 */
using Otus.Modulo.TanquesBombasBicos.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.Views
{
    /// <summary>
    /// Interaction logic for BicoFichaAdicionarView.xaml
    /// </summary>
    public partial class BicoFichaAdicionarView
    {
        public BicoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
