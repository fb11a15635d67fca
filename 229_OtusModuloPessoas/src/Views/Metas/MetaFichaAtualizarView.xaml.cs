/*
 * Code-behind for MetaFichaAtualizarView that only loads its XAML layout via InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.Metas
{
    public partial class MetaFichaAtualizarView : UserControl
    {
        public MetaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
