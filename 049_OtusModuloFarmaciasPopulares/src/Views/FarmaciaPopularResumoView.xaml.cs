/*
 * Code-behind for the summary view; its constructor just calls InitializeComponent to load the
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FarmaciasPopulares.Views
{
    public partial class FarmaciaPopularResumoView : UserControl
    {
        public FarmaciaPopularResumoView()
        {
            InitializeComponent();
        }
    }
}
