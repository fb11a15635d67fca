/*
 * Null-object form of CampoEtiquetaDto whose getters return fixed empty values: empty strings,
 * zeros, false, an empty image and opacity 1. Each override replaces only the getter, so an
 * assignment still runs the base setter, but later reads ignore it.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class CampoEtiquetaDtoNull : CampoEtiquetaDto
    {
        public override int CodigoCampo => 0;

        public override string Fonte => string.Empty;

        public override decimal TamanhoFonte => decimal.Zero;

        public override string Cor => string.Empty;

        public override bool Negrito => false;

        public override bool QuebrarLinha => false;

        public override int Angulo => 0;

        public override decimal Largura => decimal.Zero;

        public override decimal Altura => decimal.Zero;

        public override decimal PosicaoX => decimal.Zero;

        public override decimal PosicaoY => decimal.Zero;

        public override int CodigoAlinhamento => 0;

        public override string PadraoCodigoBarra => string.Empty;

        public override int CasasDecimais => 0;

        public override string Texto => string.Empty;

        /// <summary>
        /// Builds a new empty array on every read, so two reads are never the same reference.
        /// </summary>
        public override byte[] Imagem => new byte[0];

        public override float Opacidade => 1f;

        public override string OrientacaoCodigoBarras => string.Empty;

        public override string FormatoDataHora => string.Empty;

        public override bool NaoMostrarTextoBarras => false;
    }
}
