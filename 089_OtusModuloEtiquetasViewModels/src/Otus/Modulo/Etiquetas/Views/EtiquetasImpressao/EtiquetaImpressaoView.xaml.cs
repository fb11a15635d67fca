/*
 * Code-behind for the print view, built on the shared CustomUserControl and doing nothing beyond
 * loading its XAML.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.UserControls;
using Otus.Modulo.Etiquetas.ViewModels;

namespace Otus.Modulo.Etiquetas.Views.EtiquetasImpressao
{
    public partial class EtiquetaImpressaoView : CustomUserControl
    {
        public EtiquetaImpressaoView()
        {
            InitializeComponent();
        }
    }
}
