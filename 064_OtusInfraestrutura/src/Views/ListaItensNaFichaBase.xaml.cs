using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ListaItensNaFichaBase.xaml
    /// </summary>
    public partial class ListaItensNaFichaBase
    {
        /// <summary>
        /// Builds the XAML content; the UserControl base comes from the XAML root.
        /// </summary>
        public ListaItensNaFichaBase()
        {
            InitializeComponent();
        }
    }
}
