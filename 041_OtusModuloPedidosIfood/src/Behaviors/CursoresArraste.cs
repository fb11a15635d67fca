using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.PedidosIfood.Behaviors
{
    /// <summary>
    /// Cursores de arraste do quadro de pedidos.
    ///
    /// Os cursores sao desenhados em tempo de execucao e envelopados em um arquivo .cur de 32 bits,
    /// no tamanho proprio da escala do monitor.
    /// </summary>
    public static class CursoresArraste
    {
        /// <summary>
        /// Tamanho base do cursor, em pixels, para a escala de 100%.
        /// </summary>
        private const int TamanhoBase = 32;

        /// <summary>
        /// Keyed by size and kind; each distinct scale builds its cursor once and reuses it for the
        /// whole process. Accessed only from the UI thread by the behavior.
        /// </summary>
        private static readonly Dictionary<int, Cursor> Cache = new Dictionary<int, Cursor>();

        public static Cursor Segurando(double escala)
        {
            return Obter(false, escala);
        }

        public static Cursor Bloqueado(double escala)
        {
            return Obter(true, escala);
        }

        private static Cursor Obter(bool bloqueado, double escala)
        {
            // Cada escala do Windows tem o cursor no tamanho proprio, para nao esticar o icone.
            var tamanho = Math.Max(TamanhoBase, Math.Min(TamanhoBase * 8, (int)Math.Round(TamanhoBase * escala)));
            // Even keys are the open hand and odd keys the blocked one, so both kinds never clash
            // at the same size: 48 px gives 96 and 97.
            var chave = tamanho * 2 + (bloqueado ? 1 : 0);

            if (!Cache.TryGetValue(chave, out var cursor))
            {
                cursor = Criar(bloqueado, tamanho);
                Cache[chave] = cursor;
            }

            return cursor;
        }

        private static Cursor Criar(bool bloqueado, int tamanho)
        {
            try
            {
                // O ponto ativo acompanha a escala: para uma ponta justa, ele fica no canto superior
                // esquerdo da mao (x = 15/32 da largura, o ponto da ponta do dedo) e no topo.
                var pontoAtivo = (short)Math.Round(15d * tamanho / TamanhoBase);
                var bitmap = Desenhar(bloqueado, tamanho);
                var arquivo = GerarArquivo(bitmap, pontoAtivoX: pontoAtivo, pontoAtivoY: pontoAtivo);

                // The MemoryStream stays open because Cursor may read it lazily.
                return new Cursor(new MemoryStream(arquivo));
            }
            catch (Exception)
            {
                // Falha nunca pode travar o arraste de um pedido: volta ao cursor nativo.
                return bloqueado ? Cursors.No : Cursors.Hand;
            }
        }

        /// <summary>
        /// Mao aberta. Traco preto por fora e enchimento branco, para aparecer em fundos claros e
        /// escuros.
        /// </summary>
        private static BitmapSource Desenhar(bool bloqueado, int tamanho)
        {
            var visual = new DrawingVisual();

            using (var contexto = visual.RenderOpen())
            {
                // Shapes are drawn in 32-unit coordinates and scaled here, so every size keeps the
                // same proportions.
                contexto.PushTransform(new ScaleTransform(tamanho / (double)TamanhoBase, tamanho / (double)TamanhoBase));

                var traco = new Pen(Brushes.Black, 1);
                var fundo = Brushes.White;

                var mao = Unir(
                    // Palma e pulso.
                    new RectangleGeometry(new Rect(7, 10, 16, 14.5), 4, 4),
                    // Indicador, medio, anelar e minimo erguidos.
                    new RectangleGeometry(new Rect(7, 6.5, 4, 8), 2, 2),
                    new RectangleGeometry(new Rect(11, 5.5, 4, 8), 2, 2),
                    new RectangleGeometry(new Rect(15, 5.5, 4, 8), 2, 2),
                    new RectangleGeometry(new Rect(19, 6.5, 4, 8), 2, 2),
                    // Polegar dobrado.
                    new RectangleGeometry(new Rect(3.5, 13, 7, 5), 2.5, 2.5));

                contexto.DrawGeometry(fundo, traco, mao);

                // Dividing lines between the four fingers, which the union of shapes would
                // otherwise merge.
                foreach (var x in new[] { 11d, 15d, 19d })
                {
                    contexto.DrawLine(traco, new Point(x, 8.5), new Point(x, 13));
                }

                if (bloqueado)
                {
                    // Selo vermelho com o "nao": diz por que o pedido nao pode ser solto ali.
                    var vermelho = new Pen(new SolidColorBrush(Color.FromRgb(0xD3, 0x2F, 0x2F)), 2);
                    contexto.DrawEllipse(fundo, vermelho, new Point(25, 25), 5.5, 5.5);
                    contexto.DrawLine(vermelho, new Point(21.1, 21.1), new Point(28.9, 28.9));
                }
            }

            // Renders at 96 DPI so one device-independent unit is one pixel at the target size.
            var render = new RenderTargetBitmap(tamanho, tamanho, 96, 96, PixelFormats.Pbgra32);
            render.Render(visual);

            // Converted to straight alpha because the .cur format stores non-premultiplied BGRA.
            return new FormatConvertedBitmap(render, PixelFormats.Bgra32, null, 0);
        }

        private static Geometry Unir(params Geometry[] partes)
        {
            return partes.Skip(1).Aggregate(partes[0], (uniao, parte) =>
                Geometry.Combine(uniao, parte, GeometryCombineMode.Union, null));
        }

        /// <summary>
        /// Envelopa o bitmap em um arquivo .cur de 32 bits: um cabecalho ICONDIR, uma entrada
        /// ICONDIRENTRY com o ponto ativo, o cabecalho BITMAPINFOHEADER com a altura dobrada (cor e
        /// mascara), os pixels de baixo para cima em BGRA e a mascara AND.
        /// </summary>
        private static byte[] GerarArquivo(BitmapSource imagem, short pontoAtivoX, short pontoAtivoY)
        {
            var largura = imagem.PixelWidth;
            var altura = imagem.PixelHeight;
            var passo = largura * 4;

            var pixels = new byte[passo * altura];
            imagem.CopyPixels(pixels, passo, 0);

            // Mascara AND: marca os pixels totalmente transparentes.
            var passoMascara = ((largura + 31) / TamanhoBase) * 4;
            var mascara = passoMascara * altura;
            var dadosImagem = pixels.Length + mascara;

            using (var fluxo = new MemoryStream())
            using (var escrita = new BinaryWriter(fluxo))
            {
                // ICONDIR: reserved 0, type 2 for a cursor, one image.
                escrita.Write((short)0);
                escrita.Write((short)2);
                escrita.Write((short)1);

                // Width and height are one byte each, where 0 stands for 256; the size is capped
                // at 256, so % 256 stays within range.
                escrita.Write((byte)(largura % 256));
                escrita.Write((byte)(altura % 256));
                escrita.Write((byte)0);
                escrita.Write((byte)0);
                escrita.Write(pontoAtivoX);
                escrita.Write(pontoAtivoY);
                // Size of the image data (header + pixels + mask) and its offset: 6 bytes of
                // ICONDIR plus 16 bytes of the entry gives 22.
                escrita.Write(40 + dadosImagem);
                escrita.Write(22);

                escrita.Write(40);
                escrita.Write(largura);
                // Height is doubled because the colour and the AND mask are stacked in the same
                // bitmap.
                escrita.Write(altura * 2);
                escrita.Write((short)1);
                escrita.Write((short)32);
                escrita.Write(0);
                escrita.Write(dadosImagem);
                escrita.Write(0);
                escrita.Write(0);
                escrita.Write(0);
                escrita.Write(0);

                // O BMP guarda as linhas de baixo para cima.
                for (var linha = altura - 1; linha >= 0; linha--)
                {
                    escrita.Write(pixels, linha * passo, passo);
                }

                for (var linha = altura - 1; linha >= 0; linha--)
                {
                    var mascaraLinha = new byte[passoMascara];

                    for (var coluna = 0; coluna < largura; coluna++)
                    {
                        // A pixel with alpha 0 sets its mask bit; bits fill from the high bit,
                        // eight pixels per byte.
                        if (pixels[linha * passo + coluna * 4 + 3] == 0)
                        {
                            mascaraLinha[coluna / 8] |= (byte)(0x80 >> (coluna % 8));
                        }
                    }

                    escrita.Write(mascaraLinha);
                }

                escrita.Flush();

                return fluxo.ToArray();
            }
        }
    }
}
