using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.InformacoesExtras
{
    /// <summary>
    /// Interação lógica para InformacaoExtraFichaAtualizarView.xaml
    /// </summary>
    public partial class InformacaoExtraFichaAtualizarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="InformacaoExtraFichaAtualizarView" />.
        /// </summary>
        public InformacaoExtraFichaAtualizarView()
        {
            // The XAML defines only FichaBase, a FichaBasePersistir; that field is assigned here,
            // so code using it must follow this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
