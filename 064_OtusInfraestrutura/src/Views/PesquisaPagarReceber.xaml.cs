using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para PesquisaPagarReceber.xaml
    /// </summary>
    public partial class PesquisaPagarReceber : UserControl
    {
        public PesquisaPagarReceber()
        {
            // Creates the search text box plus the option, due date, status and sort combo boxes.
            InitializeComponent();
        }
    }
}
