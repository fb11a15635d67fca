using System.Windows.Controls;
using Otus.Modulo.DeclaracoesExportacao.ViewModels;

namespace Otus.Modulo.DeclaracoesExportacao.Views
{
    /// <summary>
    /// Classe que representa a view de ficha de adicionar da declaração de exportação.
    /// </summary>
    public partial class DeclaracaoExportacaoFichaAdicionarView : UserControl
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoFichaAdicionarView"/>.
        /// </summary>
        public DeclaracaoExportacaoFichaAdicionarView()
        {
            // Loads the XAML, which holds the shared FichaBasePersistir control; named elements
            // are null before this call.
            InitializeComponent();
        }
    }
}
