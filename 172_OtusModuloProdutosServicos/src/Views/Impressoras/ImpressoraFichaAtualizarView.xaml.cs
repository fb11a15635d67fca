using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Impressoras
{
    /// <summary>
    /// Interação lógica para ImpressoraFichaAtualizarView.xaml
    /// </summary>
    public partial class ImpressoraFichaAtualizarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ImpressoraFichaAtualizarView" />.
        /// </summary>
        public ImpressoraFichaAtualizarView()
        {
            // This view is only a FichaBasePersistir named FichaBase, created by this call; reach
            // it only afterwards.
            this.InitializeComponent();
        }

        #endregion
    }
}
