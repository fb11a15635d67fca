/*
 * Describes a quick menu with its printer, image, items, flags and predefinitions, and returns
 * Descricao as its ToText. Reference-typed members start as Null variants or empty values, not
 * null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Grupos;

    /// <summary>
    /// KnownType lets a data-contract serializer accept a MenuRapidoDtoNull where a MenuRapidoDto
    /// is declared.
    /// </summary>
    [KnownType(typeof(MenuRapidoDtoNull))]
    public class MenuRapidoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual ImpressoraDto Impressora { get; set; } = new ImpressoraDtoNull();
        public virtual byte[] Imagem { get; set; } = new byte[0];
        /// <summary>
        /// An empty sequence of ItemMenuRapidoDtoNull fits this property because IEnumerable is
        /// covariant.
        /// </summary>
        public virtual IEnumerable<ItemMenuRapidoDto> ItensMenuRapido { get; set; } = Enumerable.Empty<ItemMenuRapidoDtoNull>();
        public virtual bool MostrarPedirMenu { get; set; }
        public virtual bool MostrarDeliveryOnline { get; set; }
        public virtual IfoodMenuRapidoDto Ifood { get; set; } = new IfoodMenuRapidoDtoNull();
        public IEnumerable<string> Predefinicoes { get; set; } = Enumerable.Empty<string>();
        public virtual string Caracteristica { get; set; } = string.Empty;
        public override string ToText => Descricao;
        public void LimparId() => Id = string.Empty;
    }
}
