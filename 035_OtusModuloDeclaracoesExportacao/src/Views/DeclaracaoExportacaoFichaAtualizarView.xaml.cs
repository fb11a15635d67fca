using System.Windows.Controls;
using Otus.Modulo.DeclaracoesExportacao.ViewModels;

namespace Otus.Modulo.DeclaracoesExportacao.Views
{
    /// <summary>
    /// Classe que representa a view de ficha de atualizar da declaração de exportação.
    /// </summary>
    public partial class DeclaracaoExportacaoFichaAtualizarView : UserControl
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoFichaAtualizarView"/>.
        /// </summary>
        public DeclaracaoExportacaoFichaAtualizarView()
        {
            // Loads the XAML, which holds the shared FichaBasePersistir control; named elements
            // are null before this call.
            InitializeComponent();
        }
    }
}
