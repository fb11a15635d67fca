/*
 * A settled shift financial entry. To the inherited due-date and payment data it adds whether
 * settlement was on the spot, the amount, date and time, receipt kind and fee of the settlement.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoFinanceiroQuitado : TurnoFinanceiro
    {
        public virtual Boolean AVista { get; protected set; }

        public virtual Decimal ValorQuitacao { get; protected set; }

        public virtual DateTime DataHoraQuitacao { get; protected set; }

        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }

        public virtual decimal ValorTaxa { get; protected set; }

        public TurnoFinanceiroQuitado()
        {
            this.OnConstructor();
        }
    }
}
