/*
 * Code-behind for InternacoesView that only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Internacoes.Views
{
    public partial class InternacoesView : UserControl
    {
        public InternacoesView()
        {
            InitializeComponent();
        }
    }
}
