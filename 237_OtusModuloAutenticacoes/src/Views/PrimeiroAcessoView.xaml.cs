/*
 * Code-behind for the first-access screen; the constructor only loads its XAML markup through
 * InitializeComponent, nothing more.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for PrimeiroAcessoView.xaml
    /// </summary>
    public partial class PrimeiroAcessoView : UserControl
    {
        public PrimeiroAcessoView()
        {
            InitializeComponent();
        }
    }
}
