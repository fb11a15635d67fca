/*
 * A shift entry that adds only a receipt kind to TurnoLancamento, with a protected setter, and is
 * built through OnConstructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoSangria : TurnoLancamento
    {
        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }

        public TurnoSangria()
        {
            this.OnConstructor();
        }
    }
}
