using System.Windows.Controls;

namespace Otus.Modulo.CustosIndiretos.Views
{
    /// <summary>
    /// Interação lógica para IncidenciaCustoIndiretoFichaAdicionarView.xaml.
    /// </summary>
    public partial class IncidenciaCustoIndiretoFichaAdicionarView : UserControl
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="IncidenciaCustoIndiretoFichaAdicionarView"/>.
        /// </summary>
        public IncidenciaCustoIndiretoFichaAdicionarView()
        {
            // Loads the XAML hosting the shared FichaBasePersistir; the incidence being added is
            // supplied through navigation.
            InitializeComponent();
        }

        #endregion
    }
}
