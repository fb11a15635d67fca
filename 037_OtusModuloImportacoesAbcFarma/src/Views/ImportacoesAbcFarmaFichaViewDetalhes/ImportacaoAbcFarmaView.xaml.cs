/*
 * Code-behind for the import details view, a CustomUserControl that only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ImportacoesAbcFarma.Views.ImportacoesAbcFarmaFichaViewDetalhes
{
    public partial class ImportacaoAbcFarmaView : CustomUserControl
    {
        public ImportacaoAbcFarmaView()
        {
            InitializeComponent();
        }
    }
}
