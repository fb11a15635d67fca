/*
 * Runs a Nancy HTTP module that takes print jobs as JSON and sends them to a non-fiscal printer
 * through IImpressoraNaoFiscalService. A POST body is deserialized into Impressao and routed to
 * image printing, for one or many Base64 reports, or else to text printing, where columns are laid
 * out into 48-character lines and wrapped in ESC/POS alignment and bold codes. Those codes, and
 * the printer initialization prefix, are added only when the configuration names a printer other
 * than "Nenhuma". Printing itself runs on new threads, so the HTTP status reflects only parsing
 * and decoding, and printer errors are logged. Static helpers build barcode and QR command strings
 * as ISO-8859-1 text.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Util;
using Nancy;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Reports;
namespace Otus.Infraestrutura.Services
{
    public class ImpressaoMobileService : NancyModule
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Set once in the constructor. When false, SetAlign, SetFont, CreateBarCode and
        /// CreateQrCode return their text unchanged, and PrintText sends no initialization command.
        /// </summary>
        private readonly bool _impressoraConfigurada;

        public ImpressaoMobileService(IConfiguracaoClientService configuracaoClientService, IImpressoraNaoFiscalService impressoraNaoFiscalService)
        {
            var configuracao = configuracaoClientService.ObterConfiguracao()?.ImpressoraNaoFiscal;
            // A null configuration, including a null result from ObterConfiguracao, or a
            // description of "Nenhuma" leaves the flag false.
            _impressoraConfigurada = configuracao.IsNotNull() && configuracao.Descricao != "Nenhuma";

            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // Status route that returns a fixed text.
            Get("api/", args => "Impressão ZenriZo Mobile - Online");
            Post("api/v1/imprimir/", o =>
            {
                try
                {
                    // The whole body is read into a buffer sized by the stream's Length in a
                    // single Read call, then decoded as UTF-8.
                    var stream = Request.Body;
                    long length = Request.Body.Length;
                    var buffer = new byte[length];
                    stream.Read(buffer, 0, (int)length);

                    var impressao = JsonConvert.DeserializeObject<Impressao>(Encoding.UTF8.GetString(buffer));

                    // A list that carries a printer path wins. Each Base64 report is printed to
                    // that path in order, and the request ends here with 200, so RelatorioBase64
                    // and Informacoes are not looked at.
                    if (!impressao.ImpressaoListaBase64.IsNull() && !impressao.ImpressaoListaBase64.CaminhoImpressora.IsNullOrEmpty())
                    {
                        foreach (var relatorioBase64 in impressao.ImpressaoListaBase64.RelatoriosBase64)
                        {
                            ImprimirImagem(relatorioBase64, impressao.ObedecerLargura, impressao.ImpressaoListaBase64.CaminhoImpressora);
                        }
                        return HttpStatusCode.OK;
                    }

                    // Otherwise a single Base64 image goes to the default printer through an empty
                    // path. The structured lines are printed as text only when no image is given.
                    if (!string.IsNullOrEmpty(impressao.RelatorioBase64))
                    {
                        ImprimirImagem(impressao.RelatorioBase64, impressao.ObedecerLargura, string.Empty);
                    }
                    else
                    {
                        ImprimirDados(impressao);
                    }
                }
                catch (Exception)
                {
                    // Errors from deserializing, Base64 decoding, image loading or line building
                    // give 400. Failures inside the print threads happen later and do not change
                    // the status.
                    return HttpStatusCode.BadRequest;
                }

                return HttpStatusCode.OK;
            });
        }

        /// <summary>
        /// Decoding and Image.FromStream run on the request thread, so bad Base64 or image data
        /// throws to the POST handler. Only the printing moves to a new thread.
        /// </summary>
        private void ImprimirImagem(string imagemBase64, bool obedecerLargura, string caminhoImpressao)
        {
            var bytes = Convert.FromBase64String(imagemBase64);
            using (var stream = new MemoryStream(bytes))
            {
                var image = Image.FromStream(stream);
                SalvarImagem(image);

                new Thread(() =>
                {
                    try
                    {
                        // An empty path calls the overload without a printer path; otherwise the
                        // path is passed through.
                        if (caminhoImpressao.IsNullOrEmpty())
                        {
                            _impressoraNaoFiscalService
                                .Imprimir(RelatorioImagem
                                    .Criar()
                                    .ComImagem(image, obedecerLargura)
                                    .Build());
                        }
                        else
                        {
                            _impressoraNaoFiscalService
                                .Imprimir(RelatorioImagem
                                    .Criar()
                                    .ComImagem(image, obedecerLargura)
                                    .Build(), caminhoImpressao);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Logged here because an exception on this thread cannot reach the request
                        // handler.
                        LoggerFactory.CreateLog().LogError("ImpressaoMobileService.ImprimirImagem()", exception);
                    }
                }).Start();
            }
        }

        /// <summary>
        /// Writes a copy of the received image to disk, but only while AmbienteTeste.IsValid is
        /// true. Any failure is swallowed so that printing goes on.
        /// </summary>
        private static void SalvarImagem(Image image)
        {
            try
            {
                if (!AmbienteTeste.IsValid)
                {
                    return;
                }

                // The folder is Logs\ImpressaoMobile next to the running executable, and it is
                // created on first use.
                var diretorio = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName).ToStringEmptyWhenNull(), "Logs", "ImpressaoMobile");
                if (!Directory.Exists(diretorio))
                {
                    Directory.CreateDirectory(diretorio);
                }

                // The name holds only day-month-year and hour-minute, so images saved within the
                // same minute share one file name.
                image.Save(string.Format("{0}\\{1:dd-MM-yyyy}_{2:HHmm}.jpeg", diretorio, DateTime.Now, DateTime.Now));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Builds one string per Informacoes entry, skipping columns with empty text and entries
        /// whose line ends up empty, then hands the list to PrintText.
        /// </summary>
        private void ImprimirDados(Impressao impressao)
        {
            var informacoes = new List<string>();

            foreach (var informacao in impressao.Informacoes)
            {
                var linha = "";
                foreach (var coluna in informacao.Colunas.Where(c => !string.IsNullOrEmpty(c.Texto)))
                {
                    // Barcodes and QR codes are not rendered here. The column text is replaced by
                    // a placeholder message and laid out like any other column.
                    if (coluna.CodigoBarras || coluna.QrCode)
                    {
                        coluna.Texto = "*** " + (coluna.CodigoBarras ? "Código de Barras" : "QRCode") + " Indisponível ***";
                        linha = CreateLine(48, informacao, linha, coluna);
                    }
                    else
                    {
                        linha = CreateLine(48, informacao, linha, coluna);
                    }
                }

                if (!string.IsNullOrEmpty(linha))
                {
                    var strLinha = linha;
                    // Font is applied before alignment, so the alignment codes wrap the bold
                    // codes.
                    strLinha = SetFont(strLinha, ObterTipoFonte(informacao));
                    strLinha = SetAlign(strLinha, ObterAlinhamento(informacao));

                    informacoes.Add(strLinha);
                }
            }

            PrintText(informacoes);
        }

        /// <summary>
        /// With several columns, each one gets numeroColunasImpressao divided by the column count,
        /// and the count includes columns skipped for empty text; 48 over 3 columns gives 16
        /// characters. Right-aligned columns are appended after padding on the left, while other
        /// columns are padded on the right and put in front of what has been built so far. A single
        /// column is appended as is, with no width limit.
        /// </summary>
        private static string CreateLine(int numeroColunasImpressao, InformacaoImpressao informacao, string linha, Coluna coluna)
        {
            var numeroColuna = informacao.Colunas.Length;
            if (informacao.Colunas.Length > 1)
            {
                var numeroCaracteres = numeroColunasImpressao / numeroColuna;
                if (coluna.AlinharDireita)
                {
                    linha += coluna.Texto.CopiarTexto(numeroCaracteres).PreencherComCaractereEsquerda(numeroCaracteres, ' ');
                }
                else
                {
                    linha = coluna.Texto.CopiarTexto(numeroCaracteres).PreencherComCaractereDireita(numeroCaracteres, ' ') + linha;
                }
            }
            else
            {
                linha += coluna.Texto;
            }

            return linha;
        }

        private int ObterAlinhamento(InformacaoImpressao informacaoImpressao)
        {
            // Centre beats right, and right beats left, whenever any column of the entry carries
            // that flag.
            return informacaoImpressao.Colunas.Any(coluna => coluna.Centralizado) ?
                    FormattingCommands.ALIGN_CENTER :
                    informacaoImpressao.Colunas.Any(coluna => coluna.AlinharDireita) ?
                            FormattingCommands.ALIGN_RIGHT :
                            FormattingCommands.ALIGN_LEFT;
        }

        private int ObterTipoFonte(InformacaoImpressao informacaoImpressao)
        {
            // Any Destacado column makes the whole line FONT_B. Its value, 1, equals FONT_BOLD, so
            // SetFont wraps the line in bold codes.
            return informacaoImpressao.Colunas.Any(coluna => coluna.Destacado) ?
                FormattingCommands.FONT_B :
                FormattingCommands.FONT_NORMAL;
        }

        /// <summary>
        /// Null or empty input prints nothing. The texts are copied into a new list before the
        /// thread starts, so later changes to the caller's collection do not reach the job.
        /// </summary>
        public void PrintText(IEnumerable<string> texts)
        {
            if (texts == null || !texts.Any())
            {
                return;
            }

            try
            {
                var textos = new List<string>();
                if (_impressoraConfigurada)
                {
                    // The initialization command goes first, and only for a configured printer.
                    textos.Add(EscCommands.InitializePrinter);
                }

                textos.AddRange(texts);

                new Thread(() =>
                {
                    try
                    {
                        _impressoraNaoFiscalService.Imprimir(textos);
                    }
                    catch (Exception e)
                    {
                        LoggerFactory.CreateLog().LogError("ImpressaoMobileService.PrintText()", e);
                    }
                }).Start();
            }
            catch (Exception e)
            {
                // Only errors raised while preparing the list land here; printer errors are logged
                // inside the thread.
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Any align value other than centre or right gets the left codes.
        /// </summary>
        private string SetAlign(string text, int align)
        {
            if (!_impressoraConfigurada)
            {
                return text;
            }

            switch (align)
            {
                case FormattingCommands.ALIGN_CENTER: return EscCommands.CenterOn + text + EscCommands.CenterOff;
                case FormattingCommands.ALIGN_RIGHT: return EscCommands.RightOn + text + EscCommands.RightOff;
                default: return EscCommands.LeftOn + text + EscCommands.LeftOff;
            }
        }

        /// <summary>
        /// Only the value FONT_BOLD adds codes; any other value returns the text unchanged.
        /// </summary>
        private string SetFont(string text, int bold)
        {
            if (!_impressoraConfigurada)
            {
                return text;
            }

            if (bold == FormattingCommands.FONT_BOLD)
            {
                text = EscCommands.BoldOn + text + EscCommands.BoldOff;
            }
            return text;
        }

        /// <summary>
        /// Returns the raw text for an unconfigured printer, otherwise the command from
        /// HelperBarcode, or an empty string if building it throws.
        /// </summary>
        public string CreateBarCode(string text)
        {
            if (!_impressoraConfigurada)
            {
                return text;
            }

            var command = "";

            try
            {
                command = HelperBarcode.GetCommand(text);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return command;
        }

        public string CreateQrCode(string text)
        {
            if (!_impressoraConfigurada)
            {
                return text;
            }

            var command = "";
            try
            {
                // Texts longer than 100 characters lose their last '|'-separated segment, and the
                // rest are joined with no separator; a long "A|B|C" becomes "AB". With no '|' the
                // only segment is removed, so the text becomes empty.
                var partes = text.Split('|').ToListEmptyWhenNull();
                if (text.Length > 100 && partes.Any())
                {
                    var lastItem = partes.LastOrDefault();
                    partes.Remove(lastItem);
                    text = string.Join("", partes.Select(x => x));
                }

                // A failure here returns an empty string.
                command = HelperQrCode.GetCommand(text);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return command;
        }

        /// <summary>
        /// Integer codes passed from ObterAlinhamento and ObterTipoFonte to SetAlign and SetFont.
        /// </summary>
        internal class FormattingCommands
        {
            public const int ALIGN_LEFT = 0;
            public const int ALIGN_CENTER = 1;
            public const int ALIGN_RIGHT = 2;

            public const int FONT_B = 1;

            public const int FONT_BOLD = 1;
            public const int FONT_NORMAL = 0;
        }

        /// <summary>
        /// ESC/POS control strings placed around line text by SetAlign, SetFont and PrintText.
        /// </summary>
        internal class EscCommands
        {
            public const string ESC = "\x1B";
            public const string GS = "\x1D";

            public const string InitializePrinter = ESC + "\x40";

            public const string BoldOn = ESC + "\x45\x01";
            public const string BoldOff = ESC + "\x45\x00";

            public const string LeftOn = ESC + "\x61\x00";
            public const string LeftOff = ESC + "\x61\x00";

            public const string CenterOn = ESC + "\x61\x01";
            public const string CenterOff = ESC + "\x61\x00";

            public const string RightOn = ESC + "\x61\x02";
            public const string RightOff = ESC + "\x61\x00";
        }
    }

    /// <summary>
    /// Builds a barcode command from fixed setup byte groups, then a length byte equal to the text
    /// length plus 2 for the '{' and 'C' prefix, then the text bytes. ISO-8859-1 maps each byte 0
    /// to 255 to one char, so the bytes survive the trip to string.
    /// </summary>
    static class HelperBarcode
    {
        public static string GetCommand(string text)
        {
            var enc = Encoding.GetEncoding("ISO-8859-1");
            var cmd = new List<byte>();
            cmd.AddRange(new List<byte> { 29, 119, 2 });
            cmd.AddRange(new List<byte> { 29, 104, 50 });
            cmd.AddRange(new List<byte> { 29, 102, 1 });
            cmd.AddRange(new List<byte> { 29, 72, 0 });
            cmd.AddRange(new List<byte> { 29, 107, 73 });
            cmd.AddRange(new List<byte> { (byte)(text.Length + 2) });
            cmd.AddRange(new List<byte> { '{'.ToByte(), 'C'.ToByte() });
            cmd.AddRange(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
            return enc.GetString(cmd.ToArray());
        }
    }
    static class HelperQrCode
    {
        public static string GetCommand(string text)
        {
            // Same one-byte-per-char encoding as HelperBarcode, so control bytes survive the
            // conversion.
            var enc = Encoding.GetEncoding("iso-8859-1");
            var cmd = new List<byte>();
            // The order is ModelQr, Size, ErrorQr, then the StoreQr header followed by the data
            // bytes, and finally PrintQr.
            cmd.AddRange(ModelQr());
            cmd.AddRange(Size());
            cmd.AddRange(ErrorQr());
            cmd.AddRange(StoreQr(text));
            cmd.AddRange(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
            cmd.AddRange(PrintQr());
            return enc.GetString(cmd.ToArray());
        }

        private static IEnumerable<byte> PrintQr()
        {
            return new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 };
        }
        /// <summary>
        /// The length counts the data plus 3 for the three trailing header bytes, split into a low
        /// and a high byte. A 5-char text gives 8 and 0; a 300-char text gives 303, which is 47 and
        /// 1.
        /// </summary>
        private static IEnumerable<byte> StoreQr(string qrData)
        {
            int sL = qrData.Length + 3;
            Byte PL = (byte)(sL % 256);
            Byte PH = (byte)(sL / 256);
            return new byte[] { 0x1d, 0x28, 0x6b }.AddBytes(new[] { PL }).AddBytes(new[] { PH }).AddBytes(new byte[] { 0x31, 0x50, 0x30 });
        }
        private static IEnumerable<byte> ErrorQr()
        {
            return new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x30 };
        }
        private static IEnumerable<byte> Size()
        {
            // Size (8)
            return new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 8.ToByte() };
        }

        private static IEnumerable<byte> ModelQr()
        {
            return new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 50, 0 };
        }
    }
    static class HelperByte
    {
        public static byte ToByte(this char c)
        {
            return (byte)c;
        }

        public static byte ToByte(this int c)
        {
            return (byte)c;
        }


        /// <summary>
        /// Returns a new array holding both contents in order. A null addBytes returns the original
        /// array itself.
        /// </summary>
        public static byte[] AddBytes(this byte[] bytes, byte[] addBytes)
        {
            if (addBytes == null)
            {
                return bytes;
            }

            var listBytes = new List<byte>();
            listBytes.AddRange(bytes);
            listBytes.AddRange(addBytes);
            return listBytes.ToArray();
        }

        /// <summary>
        /// Encodes value with code page 850. A null or empty value returns the original array.
        /// </summary>
        public static byte[] AddBytes(this byte[] bytes, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return bytes;
            }

            var listBytes = new List<byte>();
            listBytes.AddRange(bytes);
            listBytes.AddRange(Encoding.GetEncoding(850).GetBytes(value));
            return listBytes.ToArray();
        }
    }

    static class HelperString
    {
        /// <summary>
        /// Runs RemoverAcentos(false), then strips the º and ª characters.
        /// </summary>
        public static string RemoverAcentosEx(this string value)
        {
            return value.RemoverAcentos(false).Replace("º", "").Replace("ª", "");
        }
    }
}
