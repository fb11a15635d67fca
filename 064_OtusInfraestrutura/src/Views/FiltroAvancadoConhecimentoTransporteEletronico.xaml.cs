/*
 * A user control with no logic of its own; the constructor just loads the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
    
    public partial class FiltroAvancadoConhecimentoTransporteEletronico : UserControl {
        
        public FiltroAvancadoConhecimentoTransporteEletronico() {
            InitializeComponent();
        }
    }
}
