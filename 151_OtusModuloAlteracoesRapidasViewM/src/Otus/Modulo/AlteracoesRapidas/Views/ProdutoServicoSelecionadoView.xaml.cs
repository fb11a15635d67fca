namespace Otus.Modulo.AlteracoesRapidas.Views
{
    /// <summary>
    /// Interaction logic for ProdutoServicoSelecionadoView.xaml
    /// </summary>
    public partial class ProdutoServicoSelecionadoView
    {
        /// <summary>
        /// Hosts the grid from which products and services are picked.
        /// </summary>
        public ProdutoServicoSelecionadoView()
        {
            InitializeComponent();
        }
    }
}
