using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.Linhas
{
    /// <summary>
    /// Interação lógica para LinhaFichaAdicionarView.xaml
    /// </summary>
    public partial class LinhaFichaAdicionarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="LinhaFichaAdicionarView" />.
        /// </summary>
        public LinhaFichaAdicionarView()
        {
            // InitializeComponent loads the XAML, which holds only a FichaBasePersistir named
            // FichaBase; that field stays null until this call returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
