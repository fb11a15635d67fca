using DevExpress.Xpf.LayoutControl;

namespace Otus.Modulo.CustosIndiretos.Views.FichaViewDetalhes
{
    using Otus.Infraestrutura.UserControls;

    /// <summary>
    /// Interação lógica para CustoIndiretoView.xaml.
    /// </summary>
    public partial class CustoIndiretoView : CustomUserControl
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoView"/>.
        /// </summary>
        public CustoIndiretoView()
        {
            // Loads the detail fields, which bind to Dto.Nome, DataReferencia, PrecoIncidencia and
            // Ativo on the data context.
            InitializeComponent();
        }

        #endregion
    }
}
