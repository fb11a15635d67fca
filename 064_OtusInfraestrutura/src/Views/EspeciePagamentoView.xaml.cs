/*
 * Code-behind for a view built on CustomUserControl; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views {
    /// <summary>
    /// Interaction logic for EspeciePagamentoView.xaml
    /// </summary>
    public partial class EspeciePagamentoView : CustomUserControl {
        public EspeciePagamentoView() {
            InitializeComponent();
        }
    }
}
