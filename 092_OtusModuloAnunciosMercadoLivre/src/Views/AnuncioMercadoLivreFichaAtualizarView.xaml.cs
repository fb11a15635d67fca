/*
 * Code-behind for a WPF user control that the module registers for navigation. It adds no logic
 * beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AnunciosMercadoLivre.Views
{
    /// <summary>
    /// Interaction logic for AnuncioMercadoLivreFichaAtualizarView.xaml
    /// </summary>
    public partial class AnuncioMercadoLivreFichaAtualizarView : UserControl
    {
        public AnuncioMercadoLivreFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
