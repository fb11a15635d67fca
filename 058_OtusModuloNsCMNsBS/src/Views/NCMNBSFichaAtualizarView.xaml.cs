/*
 * Code-behind for the update form view, whose constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
namespace Otus.Modulo.NsCMNsBS.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NCMNBSFichaAtualizarView.xaml
    /// </summary>
    public partial class NCMNBSFichaAtualizarView : UserControl
    {
        public NCMNBSFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
