/*
 * Code-behind for the update-record view. It only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TributacoesIbsCbs.Views
{
    /// <summary>
    /// Interaction logic for TributacaoIbsCbsFichaAtualizarView.xaml
    /// </summary>
    public partial class TributacaoIbsCbsFichaAtualizarView : UserControl
    {
        public TributacaoIbsCbsFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
