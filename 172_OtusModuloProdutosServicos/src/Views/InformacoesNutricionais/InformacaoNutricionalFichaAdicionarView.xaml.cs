using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.InformacoesNutricionais
{
    /// <summary>
    /// Interação lógica para InformacaoNutricionalFichaAdicionarView.xaml
    /// </summary>
    public partial class InformacaoNutricionalFichaAdicionarView : UserControl
    {
        #region Construtores

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="InformacaoNutricionalFichaAdicionarView" />.
        /// </summary>
        public InformacaoNutricionalFichaAdicionarView()
        {
            // InitializeComponent loads the XAML and creates the FichaBase field; any code
            // touching FichaBase must run after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
