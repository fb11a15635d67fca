/*
 * Code-behind for the credit services user control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.PessoaFichaView.Views.CreditosServicos
{
    public partial class CreditoServicoView : UserControl
    {
        public CreditoServicoView()
        {
            InitializeComponent();
        }
    }
}
