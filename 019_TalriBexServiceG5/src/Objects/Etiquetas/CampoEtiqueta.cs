/*
 * One field laid out on an Etiqueta: what it shows, font, colour, alignment, size and X/Y
 * position, plus barcode pattern, rotation and decimal places, tied by EtiquetaId.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Etiquetas
{
    public class CampoEtiqueta
    {
        public int Id { get; set; }

        /// <summary>
        /// Campo is a TipoCampoTexto enum while TipoCampo is a free string; the two are set
        /// independently.
        /// </summary>
        public TipoCampoTexto Campo { get; set; }

        public string TipoCampo { get; set; }

        public string Descricao { get; set; }

        public string Fonte { get; set; }

        public decimal TamanhoFonte { get; set; }

        public string Cor { get; set; }

        public bool Negrito { get; set; }

        public bool MultiLinha { get; set; }

        public int Angulo { get; set; }

        public AlinhamentoEtiqueta Alinhamento { get; set; }

        /// <summary>
        /// Sizes and positions are decimals with no unit fixed here.
        /// </summary>
        public decimal Largura { get; set; }

        public decimal Altura { get; set; }

        public decimal PosicaoX { get; set; }

        public decimal PosicaoY { get; set; }

        public PadraoBarras PadraoBarras { get; set; }

        public int CasasDecimais { get; set; }

        public Rotacao RotacaoCodigoBarra { get; set; }

        public int EtiquetaId { get; set; }

    }
}
