/*
 * Quick-change field holding a single ObjectId reference, built by the factory when its reference
 * flag is set.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaReferencia : CampoAlteracaoRapida
    {
        public CampoAlteracaoRapidaReferencia()
        {
        }

        /// <summary>
        /// Unlike its sibling fields, this setter is public.
        /// </summary>
        public virtual ObjectId Referencia { get; set; }
    }
}
