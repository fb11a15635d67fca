/*
 * Code-behind for the pre-authentication screen; the constructor only loads the XAML markup
 * through InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using Prism.Regions;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for PreAutenticacaoView.xaml
    /// </summary>
    public partial class PreAutenticacaoView : UserControl
    {
        public PreAutenticacaoView()
        {
            InitializeComponent();
        }
    }
}
