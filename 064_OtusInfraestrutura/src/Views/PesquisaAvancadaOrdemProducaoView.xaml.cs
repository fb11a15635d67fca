/*
 * Code-behind with no logic of its own: the constructor just builds the control from its XAML.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
    
    public partial class PesquisaAvancadaOrdemProducaoView : UserControl {
        
        public PesquisaAvancadaOrdemProducaoView() {
            InitializeComponent();
        }
    }
}
