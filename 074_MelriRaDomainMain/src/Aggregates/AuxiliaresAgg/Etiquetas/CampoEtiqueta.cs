/*
 * Holds the layout and formatting of one label field: font, colour, size, position, alignment,
 * barcode options, text, image and opacity. Values are set only through the two constructors or by
 * derived classes. The parameterless constructor fills a few defaults. The full constructor checks
 * width and height before assigning every property from its arguments.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    /// <summary>
    /// Every property is virtual with a protected setter, so derived types may override or change
    /// them while other callers can only read.
    /// </summary>
    public class CampoEtiqueta
    {
        public virtual int CodigoCampo { get; protected set; }
        public virtual string Fonte { get; protected set; }
        public virtual decimal TamanhoFonte { get; protected set; }
        public virtual string Cor { get; protected set; }
        public virtual bool Negrito { get; protected set; }
        public virtual bool QuebrarLinha { get; protected set; }
        public virtual int Angulo { get; protected set; }
        public virtual decimal Largura { get; protected set; }
        public virtual decimal Altura { get; protected set; }
        public virtual decimal PosicaoX { get; protected set; }
        public virtual decimal PosicaoY { get; protected set; }
        public virtual int CodigoAlinhamento { get; protected set; }

        public virtual string PadraoCodigoBarra { get; protected set; }
        public virtual int CasasDecimais { get; protected set; }
        public virtual string Texto { get; protected set; }
        public virtual byte[] Imagem { get; protected set; }
        public virtual float Opacidade { get; protected set; }

        public virtual string OrientacaoCodigoBarras { get; protected set; }
        public virtual string FormatoDataHora { get; protected set; }
        public virtual bool NaoMostrarTextoBarras { get; protected set; }

        /// <summary>
        /// Only QuebrarLinha, Angulo and Opacidade get values here. Other properties keep type
        /// defaults, so Largura and Altura stay zero, which the full constructor would reject.
        /// </summary>
        public CampoEtiqueta()
        {
            QuebrarLinha = false;
            Angulo = 0;
            Opacidade = 1F;
        }

        public CampoEtiqueta(int codigoCampo, string fonte, decimal tamanhoFonte, string cor, bool negrito, bool quebraLinha, int angulo, decimal largura,
            decimal altura, decimal posicaoX, decimal posicaoY, int codigoAlinhamento, string padraoCodigoBarras, int casasDecimais, string texto, byte[] imagem, float opacidade, string orientacaoCodigoBarras, string formatoDataHora, bool naoMostrarTextoBarras)
        {
            // Both size checks run before any assignment. A value of zero or less, such as largura
            // 0, fails with Messages.exception_Invalido formatted with the property name and
            // runtime type name, while 0.01 passes.
            AssertionConcern.AssertArgumentTrue(largura > decimal.Zero, string.Format(Messages.exception_Invalido, "Largura", GetType().Name));
            AssertionConcern.AssertArgumentTrue(altura > decimal.Zero, string.Format(Messages.exception_Invalido, "Altura", GetType().Name));
            CodigoCampo = codigoCampo;
            Fonte = fonte;
            TamanhoFonte = tamanhoFonte;
            Cor = cor;
            Negrito = negrito;
            QuebrarLinha = quebraLinha;
            Angulo = angulo;
            Largura = largura;
            Altura = altura;
            PosicaoX = posicaoX;
            PosicaoY = posicaoY;
            CodigoAlinhamento = codigoAlinhamento;

            PadraoCodigoBarra = padraoCodigoBarras;
            CasasDecimais = casasDecimais;
            Texto = texto;
            Imagem = imagem;
            // Opacidade, Angulo, CasasDecimais and the position values are stored as given, with
            // no range check.
            Opacidade = opacidade;

            OrientacaoCodigoBarras = orientacaoCodigoBarras;
            // IsEmptyUseNull is an extension call, so a null formatoDataHora reaches the helper
            // instead of failing on this line.
            FormatoDataHora = formatoDataHora.IsEmptyUseNull();
            NaoMostrarTextoBarras = naoMostrarTextoBarras;
        }
    }
}
