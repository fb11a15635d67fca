/*
 * Code-behind for the record view; its constructor only loads the layout declared in XAML.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos.Views
{
    /// <summary>
    /// Interaction logic for AtualizacaoGrupoComplementoFichaView.xaml
    /// </summary>
    public partial class AtualizacaoGrupoComplementoFichaView
    {
        public AtualizacaoGrupoComplementoFichaView()
        {
            InitializeComponent();
        }
    }
}
