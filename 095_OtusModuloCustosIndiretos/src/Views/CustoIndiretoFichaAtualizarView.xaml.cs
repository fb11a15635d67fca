using System.Windows.Controls;

namespace Otus.Modulo.CustosIndiretos.Views
{
    /// <summary>
    /// Interação lógica para CustoIndiretoFichaAtualizarView.xam.
    /// </summary>
    public partial class CustoIndiretoFichaAtualizarView : UserControl
    {
        #region [ Construtor ] 

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoFichaAtualizarView"/>.
        /// </summary>
        public CustoIndiretoFichaAtualizarView()
        {
            // Loads the XAML, which hosts only the shared FichaBasePersistir control; the edit
            // behaviour comes from its view model.
            InitializeComponent();
        }

        #endregion
    }
}
