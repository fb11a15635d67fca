/*
 * Code-behind for TributacaoMunicipalFichaAdicionarView, which the module registers for
 * navigation; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TributacoesMunicipais.Views
{
    public partial class TributacaoMunicipalFichaAdicionarView : UserControl
    {
        public TributacaoMunicipalFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
