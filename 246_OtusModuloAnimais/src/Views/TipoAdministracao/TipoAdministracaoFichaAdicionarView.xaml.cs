/*
 * Code-behind for a WPF control registered for navigation by AnimalModulo. The constructor does
 * nothing except load its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.TipoAdministracao
{
    /// <summary>
    /// Interaction logic for TipoAdministracaoFichaAdicionarView.xaml
    /// </summary>
    public partial class TipoAdministracaoFichaAdicionarView : UserControl
    {
        public TipoAdministracaoFichaAdicionarView()
        {
            // This builds the XAML tree before any named element is used.
            InitializeComponent();
        }
    }
}
