/*
 * Accounting-file variant with Codigo 5 that adds a TipoContribuicaoPisCofins text value with a
 * protected setter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class Dominio : ArquivoContabilidade
    {
        public override int Codigo => 5;

        public virtual string TipoContribuicaoPisCofins { get; protected set; }
    }
}
