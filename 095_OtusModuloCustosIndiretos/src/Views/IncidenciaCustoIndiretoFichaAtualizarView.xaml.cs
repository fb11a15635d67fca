using System.Windows.Controls;

namespace Otus.Modulo.CustosIndiretos.Views
{
    /// <summary>
    /// Interação lógica para IncidenciaCustoIndiretoFichaAtualizarView.xaml.
    /// </summary>
    public partial class IncidenciaCustoIndiretoFichaAtualizarView : UserControl
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="IncidenciaCustoIndiretoFichaAtualizarView"/>.
        /// </summary>
        public IncidenciaCustoIndiretoFichaAtualizarView()
        {
            // Loads the XAML hosting the shared FichaBasePersistir; the incidence being edited is
            // supplied through navigation.
            InitializeComponent();
        }

        #endregion
    }
}
