/*
 * Links a gift voucher settlement to an installment reference and a document display text. Both
 * fields start empty and throw on null assignment. The null-object subclass overrides only the
 * getters, so it keeps returning empty strings after any assignment. KnownType registers that
 * subclass with the data contract serializer.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    [KnownType(typeof(ValePresenteQuitacaoDtoNull))]
    public class ValePresenteQuitacaoDto
    {
        private string parcelaReferencia = string.Empty;
        public virtual string ParcelaReferencia
        {
            get
            {
                return parcelaReferencia;
            }
            set
            {
                parcelaReferencia = value ?? throw new ArgumentNullException(nameof(ParcelaReferencia));
            }
        }
        private string documentoToText = string.Empty;
        public virtual string DocumentoToText
        {
            get
            {
                return documentoToText;
            }
            set
            {
                documentoToText = value ?? throw new ArgumentNullException(nameof(DocumentoToText));
            }
        }
    }

    public class ValePresenteQuitacaoDtoNull : ValePresenteQuitacaoDto
    {
        public override string ParcelaReferencia => string.Empty;
        /// <summary>
        /// Overriding only the getter keeps the inherited setter, so assigning null here still
        /// throws ArgumentNullException.
        /// </summary>
        public override string DocumentoToText => string.Empty;
        
    }
}
