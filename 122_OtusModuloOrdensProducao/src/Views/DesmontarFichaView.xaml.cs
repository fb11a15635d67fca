/*
 * Code-behind for the disassembly form, whose constructor only loads its XAML layout and holds no
 * logic of its own.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for DesmontarFichaView.xaml
    /// </summary>
    public partial class DesmontarFichaView : CustomUserControl
    {
        public DesmontarFichaView()
        {
            InitializeComponent();
        }
    }
}
