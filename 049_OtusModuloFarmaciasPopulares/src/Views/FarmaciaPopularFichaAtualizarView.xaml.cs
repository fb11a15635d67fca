/*
 * Code-behind for the update view; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FarmaciasPopulares.Views
{
    public partial class FarmaciaPopularFichaAtualizarView : UserControl
    {
        public FarmaciaPopularFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
