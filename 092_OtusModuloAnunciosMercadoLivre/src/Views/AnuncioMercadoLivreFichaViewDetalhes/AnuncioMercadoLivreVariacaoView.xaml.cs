/*
 * Code-behind for a WPF user control with no logic of its own. Its constructor builds the control
 * from its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AnunciosMercadoLivre.Views.AnuncioMercadoLivreFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for AnuncioMercadoLivreVariacaoView.xaml
    /// </summary>
    public partial class AnuncioMercadoLivreVariacaoView : UserControl
    {
        public AnuncioMercadoLivreVariacaoView()
        {
            // InitializeComponent is generated from the XAML. Without it, the control would show
            // none of its markup.
            InitializeComponent();
        }
    }
}
