/*
 * Code-behind for the add-record view; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TiposPersonalizado.Views
{
    /// <summary>
    /// Interaction logic for TipoPersonalizadoFichaAdicionarView.xaml
    /// </summary>
    public partial class TipoPersonalizadoFichaAdicionarView : UserControl
    {
        public TipoPersonalizadoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
