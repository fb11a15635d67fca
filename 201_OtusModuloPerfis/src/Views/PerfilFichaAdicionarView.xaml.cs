/*
 * Code-behind for PerfilFichaAdicionarView; the constructor only loads its XAML through
 * InitializeComponent.
 */
namespace Otus.Modulo.Perfis.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PerfilFichaAdicionarView.xaml
    /// </summary>
    public partial class PerfilFichaAdicionarView : UserControl
    {
        public PerfilFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
