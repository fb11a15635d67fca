/*
 * Mutable menu-item DTO. It holds the product reference, display text, quantity, observations,
 * add-ons and components, plus min/max limits for observations and add-ons. Every property is
 * virtual so ItemCardapioDtoNull can pin fixed values, and collections start empty rather than
 * null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    /// <summary>
    /// Registers the null variant so a DataContract serializer accepts ItemCardapioDtoNull wherever
    /// an ItemCardapioDto is declared.
    /// </summary>
    [KnownType(typeof(ItemCardapioDtoNull))]
    public class ItemCardapioDto
    {
        public virtual string Id { get; set; } = string.Empty;
       
        public virtual int Ordem { get; set; }
      
        public virtual string ProdutoEmpresaReferencia { get; set; } = String.Empty;
       
        public virtual string DescricaoTela { get; set; } = String.Empty;
      
        /// <summary>
        /// Defaults to one unit, so an item built without setting a quantity still counts once.
        /// </summary>
        public virtual decimal Quantidade { get; set; } = 1;
      
        public virtual IEnumerable<string> Observacoes { get; set; } = Enumerable.Empty<string>();

        public virtual IEnumerable<ItemAdicionalDto> Adicionais { get; set; } = Enumerable.Empty<ItemAdicionalDto>();

        public virtual IEnumerable<ComponenteDto> Componentes { get; set; } = Enumerable.Empty<ComponenteDto>();

        /// <summary>
        /// The four min/max limits default to 0 and nothing here checks that a minimum stays at or
        /// below its maximum.
        /// </summary>
        public virtual int MinimoObservacao { get; set; }

        public virtual int MaximoObservacao { get; set; }

        public virtual int MinimoAdicional { get; set; }

        public virtual int MaximoAdicional { get; set; }

        public virtual bool Visivel { get; set; } = true;

        /// <summary>
        /// Resets only Id, leaving every other field as it was.
        /// </summary>
        public void LimparId()
        {
            this.Id = string.Empty;
        }
    }

    
}
