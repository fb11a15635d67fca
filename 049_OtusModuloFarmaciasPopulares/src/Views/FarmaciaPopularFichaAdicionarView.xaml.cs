/*
 * Code-behind for the add view; the constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FarmaciasPopulares.Views
{
    public partial class FarmaciaPopularFichaAdicionarView : UserControl
    {
        public FarmaciaPopularFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
