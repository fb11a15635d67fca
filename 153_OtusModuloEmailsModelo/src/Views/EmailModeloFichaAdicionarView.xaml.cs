/*
 * Code-behind for the add-template view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.EmailsModelo.Views
{
    public partial class EmailModeloFichaAdicionarView : UserControl
    {
        public EmailModeloFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
