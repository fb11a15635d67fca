/*
 * Describes one field on a label: an image or text with its font, size, colour, weight, wrapping
 * and angle, its box size and position, its field type, its barcode standard and orientation, its
 * decimal places and its opacity. The constructor takes every value at once and makes it read-only
 * from outside. It turns raw inputs into enums: the alignment, barcode standard and barcode
 * orientation strings go through StringToEnum.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Etiquetas;

namespace TalriBex.Framework.Models.Etiquetas.Objects
{
    public class CampoEtiqueta
    {
        public CampoEtiqueta(byte[] imagem, string texto, string fonte, decimal tamanhoFonte, string cor, bool negrito,
            bool quebraLinha, int angulo, string alinhamento, decimal largura, decimal altura, decimal posicaoX,
            decimal posicaoY, int tipoDoCampo, string padraoBarras, int casasDecimais, float opacidade,
            string orientacaoCodigoBarra)
        {
            Imagem = imagem;
            Texto = texto;
            Fonte = fonte;
            TamanhoFonte = tamanhoFonte;
            Cor = cor;
            Negrito = negrito;
            QuebraLinha = quebraLinha;
            Angulo = angulo;
            // Alignment arrives as text and is converted to TipoAlinhamento before it is stored.
            Alinhamento = alinhamento.StringToEnum<TipoAlinhamento>();
            Largura = largura;
            Altura = altura;
            PosicaoX = posicaoX;
            PosicaoY = posicaoY;
            // A plain int cast to TipoCampo is not range-checked by C#, so an int with no named
            // member is kept as that raw numeric value.
            TipoDoCampo = (TipoCampo)tipoDoCampo;
            // The barcode standard and orientation are converted from strings in the same way as
            // the alignment, even for fields that are not barcodes.
            PadraoBarras = padraoBarras.StringToEnum<TipoPadraoBarras>();
            CasasDecimais = casasDecimais;
            Opacidade = opacidade;
            OrientacaoCodigoBarra = orientacaoCodigoBarra.StringToEnum<TipoOrientacaoCodigoBarra>();
        }

        public byte[] Imagem { get; private set; }
        public string Texto { get; private set; }
        public string Fonte { get; private set; }
        public decimal TamanhoFonte { get; private set; }
        public string Cor { get; private set; }
        public bool Negrito { get; private set; }
        public bool QuebraLinha { get; private set; }
        public int Angulo { get; private set; }
        public TipoAlinhamento Alinhamento { get; private set; }
        public decimal Largura { get; private set; }
        public decimal Altura { get; private set; }
        public decimal PosicaoX { get; private set; }
        public decimal PosicaoY { get; private set; }
        public TipoCampo TipoDoCampo { get; private set; }
        public TipoPadraoBarras PadraoBarras { get; private set; }
        public int CasasDecimais { get; private set; }
        public float Opacidade { get; private set; }
        public TipoOrientacaoCodigoBarra OrientacaoCodigoBarra { get; private set; }
    }
}
