/*
 * Holds one delivery order item with its code, description, price, quantity, totals, note,
 * add-ons, cancel flag and printer reference. It also derives a display string from the cancel
 * flag. Text and add-on members start empty rather than null, and the virtual members let
 * ItemEntregaDeliveryDtoNull pin them to fixed values.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

    /// <summary>
    /// Lets a DataContractSerializer accept an ItemEntregaDeliveryDtoNull wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(ItemEntregaDeliveryDtoNull))]
    public class ItemEntregaDeliveryDto
    {
        private string codigoInterno = string.Empty;

        private string descricao = string.Empty;

        private string observacao = string.Empty;

        private IEnumerable<ItemMesaContaAdicionalDto> adicionais =
            Enumerable.Empty<ItemMesaContaAdicionalDto>();

        private string impressoraReferencia = string.Empty;

        public virtual string CodigoInterno
        {
            get => this.codigoInterno;
            set => this.codigoInterno = value;
        }

        public virtual string Descricao
        {
            get => this.descricao;
            set => this.descricao = value;
        }

        public virtual decimal Preco { get; set; }

        /// <summary>
        /// This and the two item totals below are not virtual, so the Null subclass cannot pin
        /// them. Nothing here computes them from Preco and Quantidade.
        /// </summary>
        public decimal Total { get; set; }

        public decimal TotalDescontoItem { get; set; }

        public decimal TotalOutrasDespesasItem { get; set; }

        public virtual decimal Quantidade { get; set; }

        public virtual string Observacao
        {
            get => this.observacao;
            set => this.observacao = value;
        }

        public virtual bool Cancelado { get; set; }

        public virtual IEnumerable<ItemMesaContaAdicionalDto> Adicionais
        {
            get => this.adicionais;
            set => this.adicionais = value;
        }

        public virtual string ImpressoraReferencia
        {
            get => this.impressoraReferencia;
            set => this.impressoraReferencia = value;
        }

        /// <summary>
        /// Recomputed on each read, with no setter: Cancelado true gives "Strikethrough", false
        /// gives "None".
        /// </summary>
        public string TextDecoration => this.Cancelado ? "Strikethrough" : "None";
    }
}
