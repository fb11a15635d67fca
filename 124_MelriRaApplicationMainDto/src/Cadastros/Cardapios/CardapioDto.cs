/*
 * Describes a menu for transfer between layers: its description, printer, image bytes, items,
 * channel visibility flags, iFood settings, notes and characteristic text. Each reference field
 * starts as an empty string, array or sequence, or as a null-object instance, so a new instance
 * exposes no nulls until a setter assigns one. ToText reuses the description, and LimparId blanks
 * the inherited identifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    /// <summary>
    /// KnownType lets a data contract serializer accept a CardapioDtoNull wherever a CardapioDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(CardapioDtoNull))]
    public class CardapioDto : EntityDto
    {
        [AllowNull]
        private string descricao = string.Empty;
        [AllowNull]
        private ImpressoraDto impressora = new ImpressoraDtoNull();
        [AllowNull]
        private byte[] imagem = new byte[]{};
        /// <summary>
        /// An empty sequence of ItemCardapioDtoNull fits this field through IEnumerable covariance,
        /// and it yields no elements.
        /// </summary>
        [AllowNull]
        private IEnumerable<ItemCardapioDto> itensCardapio = Enumerable.Empty<ItemCardapioDtoNull>();
        [AllowNull]
        private IfoodDto ifood = new IfoodDtoNull();
        [AllowNull]
        private IEnumerable<string> observacoes = Enumerable.Empty<string>();
        [AllowNull]
        private string caracteristica = string.Empty;

        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public virtual ImpressoraDto Impressora
        {
            get { return impressora; }
            set { impressora = value; }
        }

        public virtual byte[] Imagem
        {
            get { return imagem; }
            set { imagem = value; }
        }

        public virtual IEnumerable<ItemCardapioDto> ItensCardapio
        {
            get { return itensCardapio; }
            set { itensCardapio = value; }
        }

        public virtual bool MostrarOnline { get; set; }

        public virtual bool MostrarPedirMenu { get; set; }

        public virtual bool MostrarDeliveryOnline { get; set; }

        public virtual IfoodDto Ifood
        {
            get { return ifood; }
            set { ifood = value; }
        }

        public IEnumerable<string> Observacoes
        {
            get { return observacoes; }
            set { observacoes = value; }
        }

        public virtual string Caracteristica
        {
            get { return caracteristica; }
            set { caracteristica = value; }
        }

        /// <summary>
        /// The description doubles as the text form, so an empty description gives an empty text.
        /// </summary>
        public override string ToText
        {
            get { return Descricao; }
        }

        /// <summary>
        /// Only the inherited Id is reset to an empty string; every other field keeps its value.
        /// </summary>
        public void LimparId()
        {
            Id = string.Empty;
        }
    }
}
