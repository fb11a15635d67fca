/*
 * Code-behind for TributacaoMunicipalFichaAtualizarView, which the module registers for
 * navigation; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TributacoesMunicipais.Views
{
    public partial class TributacaoMunicipalFichaAtualizarView : UserControl
    {
        public TributacaoMunicipalFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
