/*
 * A user control that only loads its XAML-defined layout at construction.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
    public partial class FichaBaseExecutar : UserControl {
        
        public FichaBaseExecutar() {
            InitializeComponent();
        }
    }
}
