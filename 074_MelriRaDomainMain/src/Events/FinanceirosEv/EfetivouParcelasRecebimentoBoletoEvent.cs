/*
 * Domain event over a sequence of ParcelaRecebimentoBoleto items, handed as one IEnumerable to the
 * generic EntityEvent base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class  EfetivouParcelasRecebimentoBoletoEvent : EntityEvent<IEnumerable<ParcelaRecebimentoBoleto>>
    {
        public EfetivouParcelasRecebimentoBoletoEvent(IEnumerable<ParcelaRecebimentoBoleto> entity) : base(entity)
        {
        }

        /// <summary>
        /// Calls the base's parameterless constructor, so no sequence is supplied.
        /// </summary>
        public EfetivouParcelasRecebimentoBoletoEvent()
        {

        }
    }
}
