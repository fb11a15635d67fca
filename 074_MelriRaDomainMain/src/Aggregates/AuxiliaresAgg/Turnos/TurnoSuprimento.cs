/*
 * Has the same shape as TurnoSangria: a TurnoLancamento carrying a receipt kind, with a protected
 * setter.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoSuprimento : TurnoLancamento
    {
        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }

        public TurnoSuprimento()
        {
            this.OnConstructor();
        }
    }
}
