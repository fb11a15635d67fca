/*
 * Code-behind for the IPI add form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views.Ipi
{
    using System.Windows.Controls;

    public partial class TributacaoIpiFichaAdicionarView : UserControl
    {
        public TributacaoIpiFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
