/*
 * Shows a payment as a bank slip. It reads the typeable line, the barcode and the Pix
 * copy-and-paste text from the DTO, renders a Pix QR code and a barcode bitmap, and offers
 * commands that copy each text to the clipboard. The DTO constructor goes through UpdateModel into
 * ProjectedAsViewModel, which rebuilds every visual in RegerarVisualizacoes with a baseline
 * barcode of one-pixel modules at 96 DPI. The view can then call AtualizarCodigoBarrasParaTela
 * with its DPI scale and available width to redraw the barcode for the screen. Two cached fields
 * let repeated calls with the same result skip the redraw.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels
{
    public class BoletoPagamentoViewModel : ViewModelDtoBase<PagamentoDto>, IViewModelPrincipal, IViewModelTitulo
    {        
        /// <summary>
        /// Divisor applied to the physical width when choosing the module width in
        /// AtualizarCodigoBarrasParaTela.
        /// </summary>
        private const int ModulosCodigoBarras = 406;
        /// <summary>
        /// Barcode height in device-independent pixels, used as is for the baseline render and
        /// multiplied by the DPI scale for screen renders.
        /// </summary>
        private const int AlturaBaseCodigoBarras = 90;

        /// <summary>
        /// Module width and DPI scale of the last screen render, compared on each call so an
        /// unchanged layout is not redrawn.
        /// </summary>
        private int _ultimaLarguraBarra;
        private double _ultimaEscalaDpi;

        public ICommand CopiarLinhaDigitavelCommand { get; }
        public ICommand CopiarCodigoBarrasCommand { get; }
        public ICommand CopiarPixCommand { get; }

        public BitmapSource QrCodePix
        {
            get { return GetProperty(() => QrCodePix); }
            set { SetProperty(() => QrCodePix, value); }
        }

        public BitmapSource CodigoBarrasImagem
        {
            get { return GetProperty(() => CodigoBarrasImagem); }
            set { SetProperty(() => CodigoBarrasImagem, value); }
        }
        
        public string LinhaDigitavelFormatada { get { return GetProperty(() => LinhaDigitavelFormatada); } set { SetProperty(() => LinhaDigitavelFormatada, value); } }
        public string LinhaDigitavel { get { return GetProperty(() => LinhaDigitavel); } set { SetProperty(() => LinhaDigitavel, value); } }
        public string CodigoBarras { get { return GetProperty(() => CodigoBarras); } set { SetProperty(() => CodigoBarras, value); } }
        public string PixCopiaECola { get { return GetProperty(() => PixCopiaECola); } set { SetProperty(() => PixCopiaECola, value); } }
        public string Titulo { get { return GetProperty(() => Titulo); } set { SetProperty(() => Titulo, value); } }


        /// <summary>
        /// These flags are computed, not stored, so RegerarVisualizacoes raises their change
        /// notifications by hand. The copy commands use them as their can-execute checks.
        /// </summary>
        public bool TemPix => !string.IsNullOrEmpty(PixCopiaECola);
        public bool TemLinhaDigitavel => !string.IsNullOrEmpty(LinhaDigitavel);
        public bool TemCodigoBarras => !string.IsNullOrEmpty(CodigoBarras);

        /// <summary>
        /// Also runs first from the DTO constructor, so each copy command exists before projection;
        /// each one is enabled only while its text is non-empty.
        /// </summary>
        public BoletoPagamentoViewModel()
        {            
            CopiarLinhaDigitavelCommand = new DelegateCommand(CopiarLinhaDigitavel, () => TemLinhaDigitavel);
            CopiarCodigoBarrasCommand = new DelegateCommand(CopiarCodigoBarras, () => TemCodigoBarras);
            CopiarPixCommand = new DelegateCommand(CopiarPix, () => TemPix);
        }

        /// <summary>
        /// UpdateModel stores the DTO and then calls ProjectedAsViewModel, so every property and
        /// image is filled before the constructor returns.
        /// </summary>
        public BoletoPagamentoViewModel(PagamentoDto dto) : this()
        {
            UpdateModel(dto);
        }

        public override void ProjectedAsViewModel()
        {            
            LinhaDigitavel = Dto.LinhaDigitavelBoleto.ToStringEmptyWhenNull();
            CodigoBarras = Dto.CodigoBarrasBoleto.ToStringEmptyWhenNull();
            PixCopiaECola = Dto.PixCopiaECola.ToStringEmptyWhenNull();
            // Trim strips spaces and hyphens at both ends. A missing person name gives just the
            // description instead of "Descricao - ", and a missing description gives just the
            // name.
            Titulo = $"{Dto.Descricao} - {Dto.Pessoa?.Nome}".Trim(' ', '-');

            RegerarVisualizacoes();
        }

        private void RegerarVisualizacoes()
        {            
            LinhaDigitavelFormatada = CodigoBoleto.Formatar(LinhaDigitavel);            
            
            // A null result from the QR generator leaves QrCodePix null through the
            // null-conditional call.
            QrCodePix = BoletoPagamentoImagemService
                .GerarQrCodePix(PixCopiaECola, 10)
                ?.ToBitmapSource();

            // Zeroing the cache makes the next AtualizarCodigoBarrasParaTela call always redraw,
            // since its module width is at least 1 and never equals 0.
            _ultimaLarguraBarra = 0;
            _ultimaEscalaDpi = 0;
            // Baseline render before any screen information arrives: height 90, module width 1, 96
            // DPI.
            CodigoBarrasImagem = BoletoPagamentoImagemService
                .GerarCodigoBarras(CodigoBarras, AlturaBaseCodigoBarras, 1, 96f)
                ?.ToBitmapSource();

            RaisePropertiesChanged(() => TemPix, () => TemLinhaDigitavel, () => TemCodigoBarras);
        }
        
        /// <summary>
        /// Does nothing when there is no barcode or when either argument is zero or negative.
        /// </summary>
        public void AtualizarCodigoBarrasParaTela(double escalaDpi, double larguraDisponivel)
        {
            if (!TemCodigoBarras || escalaDpi <= 0 || larguraDisponivel <= 0)
                return;

            // Example: scale 1.5 and width 600 give 900 physical pixels, and 900 / 406 truncates
            // to 2-pixel modules. The height is then 135 and the DPI 144.
            double comprimentoFisicoPixels = larguraDisponivel * escalaDpi;
            
            // Largura do modulo entre 1 e 4 pixels.
            int larguraModulo = System.Math.Max(1, System.Math.Min(4, (int)(comprimentoFisicoPixels / ModulosCodigoBarras)));

            // So regenera quando a escala realmente fez diferenca.
            if (larguraModulo == _ultimaLarguraBarra && System.Math.Abs(escalaDpi - _ultimaEscalaDpi) < 0.01)
                return;

            _ultimaLarguraBarra = larguraModulo;
            _ultimaEscalaDpi = escalaDpi;

            // AwayFromZero turns a half pixel upward, so 90 × 1.25 = 112.5 becomes 113 and not the
            // even 112.
            int alturaPixelsTela = (int)System.Math.Round(AlturaBaseCodigoBarras * escalaDpi, System.MidpointRounding.AwayFromZero);

            // Passes the 96 DPI baseline scaled by the same factor, so scale 1.25 gives 120.
            float dpiTela = (float)(96d * escalaDpi);

            CodigoBarrasImagem = BoletoPagamentoImagemService
                .GerarCodigoBarras(CodigoBarras, alturaPixelsTela, larguraModulo, dpiTela)
                ?.ToBitmapSource();
        }
        
        private void CopiarLinhaDigitavel() => CopiarParaAreaTransferencia(LinhaDigitavel);

        private void CopiarCodigoBarras() => CopiarParaAreaTransferencia(CodigoBarras);

        private void CopiarPix() => CopiarParaAreaTransferencia(PixCopiaECola);

        /// <summary>
        /// Shared by the three copy commands; empty or null text returns early and shows no
        /// notification.
        /// </summary>
        private static void CopiarParaAreaTransferencia(string texto)
        {            
            if (string.IsNullOrEmpty(texto))
                return;
            
            // If SetText throws, SetDataObject is tried once. An exception from that fallback is
            // not caught, so the notification below is then skipped.
            try
            {
                Clipboard.SetText(texto);
            }
            catch (System.Exception)
            {                
                Clipboard.SetDataObject(texto);
            }
            
            DadosSistema.GetNotificacao().MostrarNotificacao("Copiado para a área de transferência");
        }
        /// <summary>
        /// Each call gives a new form with its own new slip view model over the same DTO, rather
        /// than reusing this instance.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new BoletoPagamentoFormulario(Dto);
        }

        /// <summary>
        /// The record title and the list title are the same fixed text and do not depend on the
        /// Titulo property.
        /// </summary>
        public string ToTituloFicha()
        {
            return "Boleto para pagamento";
        }

        public string ToTituloLista()
        {
            return "Boleto para pagamento";
        }
    }    
}
