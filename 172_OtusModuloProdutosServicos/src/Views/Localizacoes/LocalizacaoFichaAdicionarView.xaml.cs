/*
 * Code-behind for a WPF user control whose layout and behaviour come only from its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Localizacoes
{
    /// <summary>
    /// Interação lógica para LocalizacaoFichaAdicionarView.xaml
    /// </summary>
    public partial class LocalizacaoFichaAdicionarView : UserControl
    {
        public LocalizacaoFichaAdicionarView()
        {
            // Loads the XAML markup and builds the named elements.
            InitializeComponent();
        }
    }
}
