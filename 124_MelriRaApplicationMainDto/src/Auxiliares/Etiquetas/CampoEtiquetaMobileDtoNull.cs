/*
 * Null-object form of CampoEtiquetaMobileDto that returns empty strings, zeros and false from
 * every getter, with opacity fixed at 1. Only getters are overridden, so values written through
 * the inherited setters are not seen on read.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class CampoEtiquetaMobileDtoNull : CampoEtiquetaMobileDto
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
        /// Imagem is a string in the mobile model, so its empty value is an empty string rather
        /// than the empty byte array used by CampoEtiquetaDtoNull.
        /// </summary>
        public override string Imagem => string.Empty;

        public override float Opacidade => 1f;

        public override string OrientacaoCodigoBarras => string.Empty;

        public override string FormatoDataHora => string.Empty;

        public override bool NaoMostrarTextoBarras => false;
    }
}
