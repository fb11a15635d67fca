using Otus.Infraestrutura.UserControls;
using DevExpress.Xpf.Editors;

namespace Otus.Modulo.DeclaracoesExportacao.Views.DeclaracaoExportacaoFichaViewDetalhes
{
    /// <summary>
    /// Classe que representa o formulário de movimentação da declaração de exportação.
    /// </summary>
    public partial class DeclaracaoExportacaoMovimentacoesView : CustomUserControl
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoMovimentacoesView"/>.
        /// </summary>
        public DeclaracaoExportacaoMovimentacoesView()
        {
            // Loads the XAML; the named ParametroMovimentacao button exists only after this call.
            InitializeComponent();
        }
    }
}
