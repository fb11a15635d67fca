/*
 * Domain event for a Preco entity that also exposes the entity through a typed Preco property.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
    public class AtualizouPrecoVendaEvent : EntityEvent<Preco>
    {
        public AtualizouPrecoVendaEvent(Preco entity) : base(entity)
        {
        }

        /// <summary>
        /// Read-only alias of the base Entity property. It is virtual, so subclasses may override
        /// it.
        /// </summary>
        public virtual Preco Preco
        {
            get { return Entity; }
        }
        public AtualizouPrecoVendaEvent() { }
    }

}
