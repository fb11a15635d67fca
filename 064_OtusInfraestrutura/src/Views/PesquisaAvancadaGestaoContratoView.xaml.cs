/*
 * A markup-only user control; the constructor loads its XAML layout and adds no behaviour.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
    
    public partial class PesquisaAvancadaGestaoContratoView : UserControl {
        
        public PesquisaAvancadaGestaoContratoView() {
            InitializeComponent();
        }
    }
}
