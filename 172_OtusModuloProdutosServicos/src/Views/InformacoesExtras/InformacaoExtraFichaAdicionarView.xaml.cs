using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.InformacoesExtras
{
    /// <summary>
    /// Interação lógica para InformacaoExtraFichaAdicionarView.xaml
    /// </summary>
    public partial class InformacaoExtraFichaAdicionarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="InformacaoExtraFichaAdicionarView" />.
        /// </summary>
        public InformacaoExtraFichaAdicionarView()
        {
            // InitializeComponent builds the single FichaBasePersistir child named FichaBase;
            // referencing FichaBase earlier in the constructor would throw.
            this.InitializeComponent();
        }

        #endregion
    }
}
