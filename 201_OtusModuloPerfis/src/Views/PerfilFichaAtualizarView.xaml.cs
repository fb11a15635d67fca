/*
 * Code-behind for PerfilFichaAtualizarView; the constructor only loads its XAML through
 * InitializeComponent.
 */
namespace Otus.Modulo.Perfis.Views
{
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for PerfilFichaAtualizarView.xaml
    /// </summary>
    public partial class PerfilFichaAtualizarView : UserControl
    {
        public PerfilFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
