/*
 * Plain WPF code-behind whose constructor only loads the paired XAML, so all of the view's content
 * is defined there.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para PesquisaAvancadaPagarReceberView.xaml
    /// </summary>
    public partial class PesquisaAvancadaPagarReceberView : UserControl
    {
        public PesquisaAvancadaPagarReceberView()
        {
            InitializeComponent();
        }
    }
}
