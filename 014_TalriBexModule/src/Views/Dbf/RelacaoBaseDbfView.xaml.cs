/*
 * Builds the XAML-defined view, then moves keyboard focus to its Arquivos control.
 */
using System.Windows.Controls;

using DevExpress.Xpf.Editors;

namespace TalriBex.Module.Views.Dbf {
    /// <summary>
    /// Interação lógica para RelacaoBaseDbfView.xaml
    /// </summary>
    public partial class RelacaoBaseDbfView {
        public RelacaoBaseDbfView() {
            InitializeComponent();

            // Arquivos is created by InitializeComponent, so the focus request must follow that
            // call.
            Arquivos.Focus();
        }
    }
}
