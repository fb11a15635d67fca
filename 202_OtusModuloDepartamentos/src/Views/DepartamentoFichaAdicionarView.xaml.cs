/*
 * Code-behind for the department add view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Departamentos.Views
{
    public partial class DepartamentoFichaAdicionarView : UserControl
    {
        public DepartamentoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
