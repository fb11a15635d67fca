/*
 * Quick-change field holding an integer value, built by the factory when its integer flag is set.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaInteiro : CampoAlteracaoRapida
    {
        public CampoAlteracaoRapidaInteiro()
        {
        }

        public virtual int Valor { get; protected set; }
    }
}
