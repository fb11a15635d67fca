/*
 * Plain WPF UserControl code-behind; the constructor only instantiates the elements its XAML
 * declares.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.PessoaView
{
    /// <summary>
    /// Interaction logic for PessoaHistoricoView.xaml
    /// </summary>
    public partial class PessoaHistoricoView : UserControl
    {
        public PessoaHistoricoView()
        {
            InitializeComponent();            
        }        
    }
}
