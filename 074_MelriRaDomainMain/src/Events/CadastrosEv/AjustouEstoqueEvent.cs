/*
 * Domain event carrying the EstoqueQuantidadeAjusteManual record of a manual stock adjustment,
 * which the EntityEvent base stores.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
    public class AjustouEstoqueEvent : EntityEvent<EstoqueQuantidadeAjusteManual>
    {
        public AjustouEstoqueEvent(EstoqueQuantidadeAjusteManual entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor instead of passing an entity.
        /// </summary>
        public AjustouEstoqueEvent() { }
    }
}
