/*
 * Recomputes the boleto barcode whenever the view loads or resizes. Each time it passes the
 * screen's horizontal DPI scale and the usable panel width to the bound view model's
 * AtualizarCodigoBarrasParaTela.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica de interação para BoletoPagamentoView.xaml
    /// </summary>
    public partial class BoletoPagamentoView : CustomUserControl
    {
        public BoletoPagamentoView()
        {
            InitializeComponent();

            // Both events route to the same refresh, so the first layout and every later resize
            // both produce an updated barcode.
            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AtualizarCodigoBarras();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            AtualizarCodigoBarras();
        }

        private void AtualizarCodigoBarras()
        {
            var vm = DataContext as BoletoPagamentoViewModel;
            // Without this view model bound yet, nothing is recomputed.
            if (vm == null) return;

            var source = PresentationSource.FromVisual(this);
            // TransformToDevice.M11 is device pixels per DIP, e.g. 1.5 at 150% scaling. Before the
            // control is in a presentation source, this falls back to 1.0.
            var pixelsPerDip = source?.CompositionTarget != null
                ? source.CompositionTarget.TransformToDevice.M11
                : 1.0;

            // Margem do painel: 22px cada lado
            var larguraDisponivel = PainelConteudo.ActualWidth - 44;

            // With an ActualWidth of 600 this sends 556. A panel narrower than 44 sends a negative
            // width unchanged.
            vm.AtualizarCodigoBarrasParaTela(pixelsPerDip, larguraDisponivel);
        }
    }
}
