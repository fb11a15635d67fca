using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Imagens
{
    /// <summary>
    /// Interação lógica para ImagemView.xaml
    /// </summary>
    public partial class ImagemView : UserControl
    {
        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ImagemView" />.
        /// </summary>
        public ImagemView()
        {
            // This call creates the DevExpress ImageEdit named ImageProduto; use that field only
            // after it.
            this.InitializeComponent();
        }
    }
}
