using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para InclusaoChequeView.xaml
    /// </summary>

    public partial class InclusaoChequeView : UserControl
    {
        /// <summary>
        /// Entry form for cheque payments; the ParameterBanco button is declared in the XAML.
        /// </summary>
        public InclusaoChequeView()
        {
            InitializeComponent();
        }
    }

}
