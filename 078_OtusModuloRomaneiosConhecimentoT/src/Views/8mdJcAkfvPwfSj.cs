/*
 * Code-behind for the add and update form views. Each is a UserControl whose constructor only
 * calls InitializeComponent to load its XAML layout. The module class registers both views for
 * navigation.
 */
using System.Diagnostics; using System.Windows; using System.Windows.Controls; using System.Windows.Markup; using System; 
/* RomaneioConhecimentoTransporteEletronicoFichaAdicionarView.xaml.cs */
namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.Views {
    public partial class RomaneioConhecimentoTransporteEletronicoFichaAdicionarView : UserControl {
        public RomaneioConhecimentoTransporteEletronicoFichaAdicionarView () {
            InitializeComponent();
        }
    }
}
/* RomaneioConhecimentoTransporteEletronicoFichaAtualizarView.xaml.cs */
namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.Views {
    public partial class RomaneioConhecimentoTransporteEletronicoFichaAtualizarView : UserControl {
        public RomaneioConhecimentoTransporteEletronicoFichaAtualizarView () {
            InitializeComponent();
        }
    }
}
