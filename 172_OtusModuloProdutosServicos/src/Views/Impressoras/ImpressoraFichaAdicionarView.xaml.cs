using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Impressoras
{
    /// <summary>
    /// Interação lógica para ImpressoraFichaAdicionarView.xaml
    /// </summary>
    public partial class ImpressoraFichaAdicionarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ImpressoraFichaAdicionarView" />.
        /// </summary>
        public ImpressoraFichaAdicionarView()
        {
            // InitializeComponent creates the FichaBase control declared in XAML; before this call
            // the field is null.
            this.InitializeComponent();
        }

        #endregion
    }
}
