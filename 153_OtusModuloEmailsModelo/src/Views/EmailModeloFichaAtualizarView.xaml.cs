/*
 * Code-behind for the update-template view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.EmailsModelo.Views
{
    public partial class EmailModeloFichaAtualizarView : UserControl
    {
        public EmailModeloFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
