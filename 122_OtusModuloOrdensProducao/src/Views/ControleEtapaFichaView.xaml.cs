/*
 * Code-behind for the step-control form, whose constructor only loads the XAML layout and holds no
 * logic of its own.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for ControleEtapaFichaView.xaml
    /// </summary>
    public partial class ControleEtapaFichaView : CustomUserControl
    {
        public ControleEtapaFichaView()
        {
            InitializeComponent();
        }
    }
}
