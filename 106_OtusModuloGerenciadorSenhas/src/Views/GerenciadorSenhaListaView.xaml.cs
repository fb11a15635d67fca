/*
 * Code-behind for the password list view; it only loads its XAML.
 */
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Style.ListViews;

namespace Otus.Modulo.GerenciadorSenhas.Views
{
    public partial class GerenciadorSenhaListaView : UserControl
    {
        public GerenciadorSenhaListaView()
        {
            InitializeComponent();
        }
    }
}
