/*
 * Stores a shop's access and update tokens with the last update time and an expiry value, plus a
 * null-object subclass the serializer accepts through KnownType.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Shopees
{
    [KnownType(typeof (TokenDtoNull))]
    public class TokenDto : EntityBaseDto
    {
        public virtual string ShopId { get; set; } = string.Empty;
        public virtual string TokenAcesso { get; set; } = string.Empty;
        public virtual string TokenAtualizacao { get; set; } = string.Empty;
        public virtual DateTime DataAtualizacao { get; set; } = DateTime.MinValue;
        public virtual int ExpiraEm { get; set; } 
    }

    /// <summary>
    /// Get-only overrides make reads return empty strings, zero and DateTime.MinValue whatever the
    /// inherited setters store; ToText also returns an empty string.
    /// </summary>
    public class TokenDtoNull : TokenDto
    {
        public override string ShopId => string.Empty;
        public override string TokenAcesso => string.Empty;
        public override string TokenAtualizacao => string.Empty;
        public override DateTime DataAtualizacao => DateTime.MinValue;
        public override int ExpiraEm => 0;
        public override string ToText => string.Empty;
    }
}
