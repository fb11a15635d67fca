/*
 * Code-behind for the IPI update form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views.Ipi
{
    using System.Windows.Controls;

    public partial class TributacaoIpiFichaAtualizarView : UserControl
    {
        public TributacaoIpiFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
