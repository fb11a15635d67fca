using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para FichaBase.xaml
    /// </summary>
    public partial class FichaBase : UserControls.CustomUserControl
    {
        public FichaBase()
        {
            // Loads the tab control, with the loading notice drawn over it in the same grid cell.
            InitializeComponent();
        }
    }
}
