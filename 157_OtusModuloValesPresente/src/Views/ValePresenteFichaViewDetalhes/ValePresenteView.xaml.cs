/*
 * Code-behind for a view that derives from CustomUserControl instead of UserControl; its
 * constructor only loads the layout declared in its XAML.
 */
using DevExpress.Xpf.Core;
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.ValesPresente.Views.ValePresenteFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ValePresenteView.xaml
    /// </summary>
    public partial class ValePresenteView : CustomUserControl
    {
        public ValePresenteView()
        {
            InitializeComponent();
        }
    }
}
