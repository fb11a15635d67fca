using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ItensNaFichaBase.xaml
    /// </summary>
    public partial class ItensNaFichaBase
    {
        /// <summary>
        /// Creates the XAML content; the base type comes from the XAML root.
        /// </summary>
        public ItensNaFichaBase()
        {
            InitializeComponent();
        }
    }
}
