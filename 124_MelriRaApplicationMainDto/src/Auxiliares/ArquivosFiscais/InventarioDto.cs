/*
 * Carries one inventory: its date, company identification and item sequence, with
 * InventarioDtoNull as a fixed empty instance. Both types use virtual properties so the subtype
 * can override the getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(InventarioDtoNull))]
    public class InventarioDto
    {
        public virtual DateTime Data { get; set; } = DateTime.Now;
        public virtual string RazaoSocial { get; set; } = string.Empty;
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string Ie { get; set; } = string.Empty;
        public virtual IEnumerable<InventarioItemDto> Itens { get; set; } = Enumerable.Empty<InventarioItemDto>();
    }

    /// <summary>
    /// Each override replaces only the getter, so a value assigned through the inherited setter is
    /// stored but never returned.
    /// </summary>
    public class InventarioDtoNull : InventarioDto
    {
        public override DateTime Data => DateTime.MinValue;

        public override string RazaoSocial => string.Empty;

        public override string Cnpj => string.Empty;

        public override string Ie => string.Empty;

        /// <summary>
        /// An empty sequence of InventarioItemDtoNull is accepted as
        /// IEnumerable&lt;InventarioItemDto&gt; because IEnumerable&lt;T&gt; is covariant.
        /// </summary>
        public override IEnumerable<InventarioItemDto> Itens => Enumerable.Empty<InventarioItemDtoNull>();
    }
}
