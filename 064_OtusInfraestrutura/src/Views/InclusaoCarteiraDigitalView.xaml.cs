/*
 * Code-behind for a XAML user control; its constructor only builds the element tree defined in its
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
   
    public partial class InclusaoCarteiraDigitalView : UserControl {
        
        public InclusaoCarteiraDigitalView() {
            InitializeComponent();
        }
        
    }
}
