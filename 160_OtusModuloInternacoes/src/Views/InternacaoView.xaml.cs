/*
 * Code-behind for InternacaoView that only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Internacoes.Views
{
    public partial class InternacaoView : CustomUserControl
    {
        public InternacaoView()
        {
            InitializeComponent();
        }
    }
}
