/*
 * Code-behind for a WPF user control with no logic of its own. Its constructor only loads the
 * matching XAML.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls.UserControlsDetalhes;
using Otus.Infraestrutura.Vo;

namespace Otus.Modulo.Animais.Views.AnimalFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for AgendamentoView.xaml
    /// </summary>
    public partial class AgendamentoView : UserControl
    {
        public AgendamentoView()
        {
            // This builds the tree declared in AgendamentoView.xaml.
            InitializeComponent();
        }
    }
}
