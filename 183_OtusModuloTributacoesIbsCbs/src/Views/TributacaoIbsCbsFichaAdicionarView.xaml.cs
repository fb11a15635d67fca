/*
 * Code-behind for the add-record view. It only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TributacoesIbsCbs.Views
{
    /// <summary>
    /// Interaction logic for TributacaoIbsCbsFichaAdicionarView.xaml
    /// </summary>
    public partial class TributacaoIbsCbsFichaAdicionarView : UserControl
    {
        public TributacaoIbsCbsFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
