/*
 * Code-behind for a WPF user control. The constructor only calls InitializeComponent, which loads
 * the markup so its controls exist; the class has no other logic.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Style.GridControls;
using Otus.Modulo.Metas.Templates;
using Otus.Modulo.Metas.ViewModels;
using System.Windows.Controls;

namespace Otus.Modulo.Metas.Views.MetaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for MetaPorVendedorView.xaml
    /// </summary>
    public partial class MetaPorVendedorView : UserControl
    {
        public MetaPorVendedorView()
        {
            InitializeComponent();
        }
    }
}
