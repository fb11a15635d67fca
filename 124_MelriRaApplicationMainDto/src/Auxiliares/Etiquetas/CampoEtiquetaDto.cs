/*
 * Describes one field placed on a label: font, colour, size, position, rotation, alignment,
 * barcode, text, image and date settings. Every member is virtual so CampoEtiquetaDtoNull can pin
 * each read to a fixed value, and reference-typed members start non-null so a new instance can be
 * read without null checks.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept a CampoEtiquetaDtoNull wherever a
    /// CampoEtiquetaDto is declared, such as inside EtiquetaConfiguracaoDto.Campos.
    /// </summary>
    [KnownType(typeof(CampoEtiquetaDtoNull))]
    public class CampoEtiquetaDto
    {
        public virtual int CodigoCampo { get; set; }

        /// <summary>
        /// Starts as "Arial" rather than empty, so a field built with no font set still names one;
        /// the Null subclass returns an empty string instead.
        /// </summary>
        private string fonte = "Arial";
        public virtual string Fonte
        {
            get
            {
                return fonte;
            }
            set
            {
                fonte = value;
            }
        }

        /// <summary>
        /// Defaults to 8, while CampoEtiquetaDtoNull reports 0; likewise CasasDecimais is 2 here
        /// but 0 there.
        /// </summary>
        public virtual decimal TamanhoFonte { get; set; } = 8;

        private string cor = "Black";
        public virtual string Cor
        {
            get
            {
                return cor;
            }
            set
            {
                cor = value;
            }
        }

        public virtual bool Negrito { get; set; }

        public virtual bool QuebrarLinha { get; set; }

        public virtual int Angulo { get; set; }

        public virtual decimal Largura { get; set; }

        public virtual decimal Altura { get; set; }

        public virtual decimal PosicaoX { get; set; }

        public virtual decimal PosicaoY { get; set; }

        public virtual int CodigoAlinhamento { get; set; }

        private string padraoCodigoBarra = string.Empty;
        public virtual string PadraoCodigoBarra
        {
            get
            {
                return padraoCodigoBarra;
            }
            set
            {
                padraoCodigoBarra = value;
            }
        }

        public virtual int CasasDecimais { get; set; } = 2;

        private string texto = string.Empty;
        public virtual string Texto
        {
            get
            {
                return texto;
            }
            set
            {
                texto = value;
            }
        }

        /// <summary>
        /// Starts as a zero-length array, so reads return an empty image rather than null until a
        /// caller assigns null through the setter.
        /// </summary>
        private byte[] imagem = new byte[0];
        public virtual byte[] Imagem
        {
            get
            {
                return imagem;
            }
            set
            {
                imagem = value;
            }
        }

        /// <summary>
        /// Defaults to 1, the same value the Null subclass returns, so opacity does not tell a real
        /// field from the Null object.
        /// </summary>
        public virtual float Opacidade { get; set; } = 1f;

        private string orientacaoCodigoBarras = string.Empty;
        public virtual string OrientacaoCodigoBarras
        {
            get
            {
                return orientacaoCodigoBarras;
            }
            set
            {
                orientacaoCodigoBarras = value;
            }
        }

        private string formatoDataHora = string.Empty;
        public virtual string FormatoDataHora
        {
            get
            {
                return formatoDataHora;
            }
            set
            {
                formatoDataHora = value;
            }
        }

        public virtual bool NaoMostrarTextoBarras { get; set; }
    }
}
