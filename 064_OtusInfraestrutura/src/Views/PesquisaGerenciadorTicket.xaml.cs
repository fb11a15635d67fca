/*
 * Loads the control's XAML-defined content. The class declares no other members or logic.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaGerenciadorTicket : UserControl
    {
        public PesquisaGerenciadorTicket()
        {
            InitializeComponent();
        }
    }
}
