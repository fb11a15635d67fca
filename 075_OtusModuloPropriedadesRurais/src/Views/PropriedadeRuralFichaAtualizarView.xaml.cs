/*
 * Code-behind for the update form view; the constructor only loads the XAML content.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.PropriedadesRurais.Views
{
    public partial class PropriedadeRuralFichaAtualizarView : UserControl
    {
        public PropriedadeRuralFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
