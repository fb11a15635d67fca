using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Dav
{
    /// <summary>
    /// Interaction logic for DavView.xaml
    /// </summary>
    public partial class DavView : CustomUserControl
    {
        public DavView()
        {
            // Loads the quote layout. Named controls stay null until this call returns.
            InitializeComponent();
        }
    }
}
