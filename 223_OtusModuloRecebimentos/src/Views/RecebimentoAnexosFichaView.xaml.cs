/*
 * Code-behind for the receipt attachments view; the constructor only loads the controls declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Recebimentos.Views
{
    /// <summary>
    /// Interaction logic for RecebimentoAnexosFichaView.xaml
    /// </summary>
    public partial class RecebimentoAnexosFichaView : UserControl
    {
        public RecebimentoAnexosFichaView()
        {
            InitializeComponent();
        }
    }
}
