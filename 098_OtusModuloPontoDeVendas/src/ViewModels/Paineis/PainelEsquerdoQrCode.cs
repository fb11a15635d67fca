/*
 * View model for a left-hand panel that shows a payment QR image, its copy-and-paste code and an
 * approval flag as bindable properties. Callers set these through the Setar methods, which return
 * the same instance so calls can be chained. SetarQrCode pulls the base64 payload out of a data
 * URI with a list of regex patterns, decodes it into a bitmap and converts that to a BitmapSource.
 * The Ctrl+C command copies the code to the clipboard and is enabled only while the code is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEsquerdoQrCode : BindableBase, IPainelEsquerdo
    {
        public IReadOnlyCollection<string> Atalhos { get; } = new List<string>();
        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; protected set; } = new List<ItemMenuAtalho>();

        public PainelEsquerdoQrCode()
        {
            // The second delegate is the can-execute check, so the command stays disabled while
            // QrCodeCopiaCola is null or empty.
            CtrlCCommand = new DelegateCommand(CopiarCodigoAreaTransferencia, PodeCopiarCodigoAreaTransferencia);
        }
        private void CopiarCodigoAreaTransferencia()
        {
            try
            {
                Clipboard.SetText(QrCodeCopiaCola);
            }
            catch (Exception)
            {
                // If SetText throws for any reason, the same text is offered once more through
                // SetDataObject; an exception there propagates.
                Clipboard.SetDataObject(QrCodeCopiaCola);
            }
        }
        private bool PodeCopiarCodigoAreaTransferencia()
        {
            return !HelperString.IsNullOrEmpty(QrCodeCopiaCola);
        }

        public void FecharMethod()
        {
            
        }

        public void Load()
        {
            
        }

        public void UnLoad()
        {
            
        }

        public BitmapSource QrCode
        {
            get => GetProperty(() => QrCode);
            set => SetProperty(() => QrCode, value);
        }

        public string QrCodeCopiaCola
        {
            get => GetProperty(() => QrCodeCopiaCola);
            set => SetProperty(() => QrCodeCopiaCola, value);
        }

        public bool PagamentoAprovado
        {
            get => GetProperty(() => PagamentoAprovado);
            set => SetProperty(() => PagamentoAprovado, value);
        }

        public PainelEsquerdoQrCode SetarQrCode(string qrCodeText)
        {
            // Approval is cleared first, so a newly set QR code starts unpaid.
            PagamentoAprovado = false;
            var base64Extraido = ExtrairBase64MultiplasOpcoes(qrCodeText);

            // When no pattern matches, QrCode keeps its previous image.
            if (base64Extraido != null)
            {
                QrCode = HelperImage.ImageToByte(LoadBase64(base64Extraido)).ToBitmapSource();
            }

            return this;
        }

        /// <summary>
        /// Patterns are tried in list order, and capture group 1 of the first match, the base64
        /// text after the comma, is returned; only the first pattern is anchored to the start.
        /// Example: "data:image/png;base64,AAAA" yields "AAAA".
        /// </summary>
        private static string ExtrairBase64MultiplasOpcoes(string qrCodeText)
        {
            // Lista de padrões para verificar
            var padroes = new List<string>();
            padroes.Add(@"^data:image\/[a-zA-Z]+;base64,([A-Za-z0-9+/=]+)");

            padroes.Add(@"data:image\/[^;]+;charset=utf-8;base64,([A-Za-z0-9+/=]+)");

            padroes.Add(@"data:image\/png;base64,([A-Za-z0-9+/=]+)");

            padroes.Add(@"data:image\/jpeg;base64,([A-Za-z0-9+/=]+)");

            padroes.Add(@"data:image\/gif;base64,([A-Za-z0-9+/=]+)");

            foreach (var padrao in padroes)
            {
                var regex = System.Text.RegularExpressions.Regex.Match(qrCodeText, padrao);
                if (regex.Success)
                {
                    return regex.Groups[1].Value;
                }
            }

            return null;
        }

        /// <summary>
        /// The decoded image is copied into a new Bitmap because an Image from FromStream needs its
        /// stream open, and both are disposed here; invalid base64 makes FromBase64String throw.
        /// </summary>
        public static Bitmap LoadBase64(string base64)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
            using (var imagem = Image.FromStream(stream))
                return new Bitmap(imagem);
        }

        public PainelEsquerdoQrCode SetarQrCodeCopiaCola(string qrCodeCopiaCola)
        {
            QrCodeCopiaCola = qrCodeCopiaCola;
            return this;
        }
        
        public PainelEsquerdoQrCode SetarPagamentoAprovado(bool pagamentoAprovado)
        {
            PagamentoAprovado = pagamentoAprovado;
            return this;
        }

        public bool PodeVoltar()
        {
            return false;
        }
        
        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            
        }

        public ICommand CtrlCCommand { get; set; }
    }
}
