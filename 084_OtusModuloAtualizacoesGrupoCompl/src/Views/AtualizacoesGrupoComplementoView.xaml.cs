/*
 * Code-behind for the module's shell view; its constructor only loads the XAML layout.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos.Views
{
    /// <summary>
    /// Interaction logic for AtualizacoesGrupoComplementoView.xaml
    /// </summary>
    public partial class AtualizacoesGrupoComplementoView
    {
        public AtualizacoesGrupoComplementoView()
        {
            InitializeComponent();
        }
    }
}
