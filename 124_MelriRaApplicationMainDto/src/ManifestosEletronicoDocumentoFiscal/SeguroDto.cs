/*
 * Carries the insurance data for a manifest: who is responsible (description, type code and
 * document), the insurer's name and CNPJ, the policy number and the endorsement number. Every
 * string starts as string.Empty and throws ArgumentNullException when set to null, so consumers
 * can call string methods on any field without null checks. The class is not virtual and has no
 * null-object subclass, unlike ProdutoPredominanteDto and ProprietarioVeiculoDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class SeguroDto
    {
        /// <summary>
        /// The responsible party's description is kept as free text and only null is rejected.
        /// </summary>
        private string descricaoResponsavelSeguroField = string.Empty;
        public string DescricaoResponsavelSeguro
        {
            get
            {
                return descricaoResponsavelSeguroField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                descricaoResponsavelSeguroField = value;
            }
        }

        /// <summary>
        /// The responsibility type is a bare int with no range check and defaults to 0 when it is
        /// not set.
        /// </summary>
        public int TipoResponsavelSeguro { get; set; }

        /// <summary>
        /// The responsible party's document is stored exactly as given; no format or digit check is
        /// made.
        /// </summary>
        private string documentoResponsavelSeguroField = string.Empty;
        public string DocumentoResponsavelSeguro
        {
            get
            {
                return documentoResponsavelSeguroField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                documentoResponsavelSeguroField = value;
            }
        }

        /// <summary>
        /// The insurer's name starts empty, so an unset insurer reads as string.Empty.
        /// </summary>
        private string nomeSeguradoraField = string.Empty;
        public string NomeSeguradora
        {
            get
            {
                return nomeSeguradoraField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                nomeSeguradoraField = value;
            }
        }

        /// <summary>
        /// The CNPJ is held as a string, so leading zeros and any punctuation in the given value
        /// are kept unchanged.
        /// </summary>
        private string cnpjSeguradoraField = string.Empty;
        public string CnpjSeguradora
        {
            get
            {
                return cnpjSeguradoraField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                cnpjSeguradoraField = value;
            }
        }

        /// <summary>
        /// The policy number is a string rather than a number, so values with letters or leading
        /// zeros survive intact.
        /// </summary>
        private string numeroApoliceField = string.Empty;
        public string NumeroApolice
        {
            get
            {
                return numeroApoliceField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                numeroApoliceField = value;
            }
        }

        /// <summary>
        /// The endorsement number follows the same rule: empty by default, and null is refused.
        /// </summary>
        private string numeroAverbacaoField = string.Empty;
        public string NumeroAverbacao
        {
            get
            {
                return numeroAverbacaoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                numeroAverbacaoField = value;
            }
        }
    }
}
