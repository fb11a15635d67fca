using System.Windows.Controls;

namespace Otus.Modulo.CustosIndiretos.Views
{
    /// <summary>
    /// Interação lógica para CustoIndiretoFichaAdicionarView.xam.
    /// </summary>
    public partial class CustoIndiretoFichaAdicionarView : UserControl
    {
        #region [ Construtor ] 

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoFichaAdicionarView"/>.
        /// </summary>
        public CustoIndiretoFichaAdicionarView()
        {
            // Loads the XAML, which hosts only the shared FichaBasePersistir control; the screen's
            // content comes from its view model.
            InitializeComponent();
        }

        #endregion
    }
}
