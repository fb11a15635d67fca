using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para InclusaoCartaoView.xaml
    /// </summary>

    public partial class InclusaoCartaoView : UserControl
    {
        /// <summary>
        /// Entry form for card payments; the ParameterPessoa button is declared in the XAML.
        /// </summary>
        public InclusaoCartaoView()
        {
            InitializeComponent();
        }
    }
}
