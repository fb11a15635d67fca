using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para PesquisaBoletoView.xaml
    /// </summary>
    public partial class PesquisaBoletoView : UserControl
    {
        public PesquisaBoletoView()
        {
            // Creates the search text box and the three filter combo boxes from the XAML.
            InitializeComponent();
        }
    }
}
