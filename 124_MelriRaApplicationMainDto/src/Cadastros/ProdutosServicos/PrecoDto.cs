/*
 * Groups a product's sale and cost prices, its price-table items, product and company reference
 * numbers, the current sale price and a promotional marker. Related members start as Null variants
 * or an empty list and their setters refuse null, so Venda.Valor or ItensTabelaPreco.Any() can be
 * called at once. PossuiTabelasPreco is derived from the item sequence, and LimparIdentificadoes
 * clears only the inherited Id.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos {
        
    [KnownType(typeof(PrecoDtoNull))]
    public class PrecoDto : EntityBaseDto {
        
        private PrecoBaseDto venda = new PrecoBaseDtoNull();

        public virtual PrecoBaseDto Venda {
            get {
                return this.venda;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.venda = value;
            }
        }

        private PrecoBaseDto custo = new PrecoBaseDtoNull();

        public virtual PrecoBaseDto Custo {
            get {
                return this.custo;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.custo = value;
            }
        }

        /// <summary>
        /// Starts as an empty List of the Null item type; IEnumerable covariance lets it be held as
        /// a sequence of ItemTabelaPrecoProdutoServicoDto.
        /// </summary>
        private IEnumerable<ItemTabelaPrecoProdutoServicoDto> itensTabelaPreco = new List<ItemTabelaPrecoProdutoServicoDtoNull>();

        public virtual IEnumerable<ItemTabelaPrecoProdutoServicoDto> ItensTabelaPreco {
            get {
                return this.itensTabelaPreco;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.itensTabelaPreco = value;
            }
        }

        /// <summary>
        /// Plain long references default to 0 with no check.
        /// </summary>
        public virtual long ProdutoServicoReferencia { get; set; }

        public virtual long EmpresaReferencia { get; set; }

        public virtual decimal PrecoVendaVigente { get; set; }

        /// <summary>
        /// Held as text, not as a bool, and empty by default; the class assigns no meaning to its
        /// content.
        /// </summary>
        private string isPrecoVendaPromocional = string.Empty;

        public virtual string IsPrecoVendaPromocional {
            get {
                return this.isPrecoVendaPromocional;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.isPrecoVendaPromocional = value;
            }
        }

        /// <summary>
        /// Any() stops at the first element, so this is true once the sequence yields one item. A
        /// lazy sequence assigned through the setter is enumerated again on each read.
        /// </summary>
        public virtual bool PossuiTabelasPreco {
            get {
                return this.ItensTabelaPreco.Any();
            }
        }

        /// <summary>
        /// Only Id is reset to empty text; Venda, Custo, the items and the references keep their
        /// values, so the object keeps all its other data.
        /// </summary>
        public void LimparIdentificadoes()
        {
            this.Id = string.Empty;
        }

    }
}
