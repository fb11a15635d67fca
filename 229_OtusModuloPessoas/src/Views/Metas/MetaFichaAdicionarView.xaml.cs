/*
 * Code-behind for MetaFichaAdicionarView that only loads its XAML layout via InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.Metas
{
    public partial class MetaFichaAdicionarView : UserControl
    {
        public MetaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
