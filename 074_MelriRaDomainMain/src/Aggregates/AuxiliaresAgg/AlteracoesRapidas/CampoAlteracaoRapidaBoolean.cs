/*
 * Quick-change field carrying a boolean value, which the factory builds when its boolean flag is
 * set.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaBoolean : CampoAlteracaoRapida
    {
        /// <summary>
        /// Parameterless constructor leaves Valor false until the protected setter assigns it.
        /// </summary>
        public CampoAlteracaoRapidaBoolean()
        {
        }

        public virtual bool Valor { get; protected set; }
    }
}
