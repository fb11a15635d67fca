/*
 * Links a gift voucher to a movement through a reference string and a display text. Both start
 * empty and reject null in their setters. The null-object subclass overrides only the getters, so
 * assignments still pass through the null check, but reads always return empty strings. KnownType
 * lets a data contract serializer accept that subclass where the base type is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    [KnownType(typeof(ValePresenteMovimentacaoDtoNull))]
    public class ValePresenteMovimentacaoDto
    {
        private string movimentacaoReferencia = string.Empty;
        public virtual string MovimentacaoReferencia
        {
            get
            {
                return movimentacaoReferencia;
            }
            set
            {
                movimentacaoReferencia = value ?? throw new ArgumentNullException(nameof(MovimentacaoReferencia));
            }
        }
        private string movimentacaoToText = string.Empty;
        public virtual string MovimentacaoToText
        {
            get
            {
                return movimentacaoToText;
            }
            set
            {
                // Null is rejected here, so display code can print this text directly.
                movimentacaoToText = value ?? throw new ArgumentNullException(nameof(MovimentacaoToText));
            }
        }
    }

    public class ValePresenteMovimentacaoDtoNull : ValePresenteMovimentacaoDto
    {
        public override string MovimentacaoReferencia => string.Empty;
        public override string MovimentacaoToText => string.Empty;
        
    }
}
