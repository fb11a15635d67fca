/*
 * Quick-change field holding free text, the first kind the factory checks when building a field.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaTexto : CampoAlteracaoRapida
    {
        public CampoAlteracaoRapidaTexto()
        {
        }

        public virtual string Informacao { get; protected set; }
    }
}
