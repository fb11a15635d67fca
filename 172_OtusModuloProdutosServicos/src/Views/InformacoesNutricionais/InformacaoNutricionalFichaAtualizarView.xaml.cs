using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.InformacoesNutricionais
{
    /// <summary>
    /// Interação lógica para InformacaoNutricionalFichaAtualizarView.xaml
    /// </summary>
    public partial class InformacaoNutricionalFichaAtualizarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="InformacaoNutricionalFichaAtualizarView" />.
        /// </summary>
        public InformacaoNutricionalFichaAtualizarView()
        {
            // The XAML holds only a FichaBasePersistir named FichaBase, so this view has no layout
            // of its own; FichaBase is null before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
