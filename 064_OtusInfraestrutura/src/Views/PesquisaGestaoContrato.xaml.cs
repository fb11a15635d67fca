/*
 * A plain user control whose constructor only calls InitializeComponent to load the elements
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for PesquisaGestaoContrato.xaml
    /// </summary>
    public partial class PesquisaGestaoContrato : UserControl
    {
        public PesquisaGestaoContrato()
        {
            InitializeComponent();
        }
    }
}
