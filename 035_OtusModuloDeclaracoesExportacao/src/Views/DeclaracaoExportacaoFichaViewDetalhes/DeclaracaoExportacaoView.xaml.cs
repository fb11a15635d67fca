using Otus.Infraestrutura.UserControls;
using DevExpress.Xpf.Editors;

namespace Otus.Modulo.DeclaracoesExportacao.Views.DeclaracaoExportacaoFichaViewDetalhes
{
    /// <summary>
    /// Classe que representa o formulário de dados da declaração de exportação.
    /// </summary>
    public partial class DeclaracaoExportacaoView : CustomUserControl
    {
        /// <summary>
        /// Loads the main-data XAML; the named ParameterPais button exists only after this call.
        /// </summary>
        public DeclaracaoExportacaoView()
        {
            InitializeComponent();
        }
    }
}
