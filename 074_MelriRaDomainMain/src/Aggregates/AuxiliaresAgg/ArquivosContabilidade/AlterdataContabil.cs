/*
 * Accounting-file variant whose only member fixes Codigo at 6.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class AlterdataContabil : ArquivoContabilidade
    {
        public override int Codigo => 6;
    }
}
