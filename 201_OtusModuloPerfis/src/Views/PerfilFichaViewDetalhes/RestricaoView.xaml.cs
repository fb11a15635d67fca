/*
 * Code-behind for RestricaoView; the constructor only loads its XAML through InitializeComponent.
 */
namespace Otus.Modulo.Perfis.Views.PerfilFichaViewDetalhes
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RestricaoView.xaml
    /// </summary>
    public partial class RestricaoView : UserControl
    {
        public RestricaoView()
        {
            InitializeComponent();
        }
    }
}
