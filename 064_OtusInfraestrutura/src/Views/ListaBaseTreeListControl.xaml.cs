/*
 * Code-behind for a user control whose constructor only loads its XAML layout, adding no logic.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para ListaBaseTreeListControl.xaml
    /// </summary>
    public partial class ListaBaseTreeListControl : UserControl
    {
        public ListaBaseTreeListControl()
        {
            InitializeComponent();

        }
    }
}
