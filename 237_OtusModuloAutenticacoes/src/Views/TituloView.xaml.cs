/*
 * Code-behind for the title control; the constructor only loads its XAML markup through
 * InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for TituloView.xaml
    /// </summary>
    public partial class TituloView : UserControl
    {
        public TituloView()
        {
            InitializeComponent();
        }
    }
}
