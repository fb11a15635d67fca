/*
 * Code-behind for the lock screen; the constructor only loads its XAML markup through
 * InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for BloqueioView.xaml
    /// </summary>
    public partial class BloqueioView : UserControl
    {
        public BloqueioView()
        {
            InitializeComponent();
        }
    }
}
