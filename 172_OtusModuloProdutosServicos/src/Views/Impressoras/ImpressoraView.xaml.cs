using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Impressoras
{
    /// <summary>
    /// Interaction logic for ImpressoraView.xaml
    /// </summary>
    public partial class ImpressoraView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ImpressoraView" />.
        /// </summary>
        public ImpressoraView()
        {
            // InitializeComponent creates txtObservacao, the TextBlock in the grid; the field is
            // null before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
