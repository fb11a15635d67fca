/*
 * Code-behind for a WPF user control that the module registers for navigation. It adds no logic
 * beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AnunciosMercadoLivre.Views
{
    /// <summary>
    /// Interaction logic for AnuncioMercadoLivreFichaAdicionarView.xaml
    /// </summary>
    public partial class AnuncioMercadoLivreFichaAdicionarView : UserControl
    {
        public AnuncioMercadoLivreFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
