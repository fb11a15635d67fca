/*
 * Code-behind for the authentication screen; the constructor only loads the XAML markup through
 * InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for AutenticacaoView.xaml
    /// </summary>
    public partial class AutenticacaoView : UserControl
    {
        public AutenticacaoView()
        {
            InitializeComponent();
        }
    }
}
