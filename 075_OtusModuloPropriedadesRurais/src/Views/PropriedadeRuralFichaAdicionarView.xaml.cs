/*
 * Code-behind for the add form view; the constructor only loads the XAML content.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.PropriedadesRurais.Views
{
    public partial class PropriedadeRuralFichaAdicionarView : UserControl
    {
        public PropriedadeRuralFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
