/*
 * Code-behind for the password change screen; its constructor only loads the XAML through
 * InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for AlterarSenhaView.xaml
    /// </summary>
    public partial class AlterarSenhaView : UserControl
    {
        public AlterarSenhaView()
        {
            InitializeComponent();
        }
    }
}
