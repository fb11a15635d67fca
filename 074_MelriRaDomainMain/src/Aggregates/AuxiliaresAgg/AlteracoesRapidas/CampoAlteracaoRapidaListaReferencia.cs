/*
 * Quick-change field holding a sequence of ObjectId references, built by the factory when its
 * reference-list flag is set.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaListaReferencia : CampoAlteracaoRapida
    {
        /// <summary>
        /// The sequence is stored as given; a deferred query from the factory is re-evaluated on
        /// each enumeration.
        /// </summary>
        public CampoAlteracaoRapidaListaReferencia(OpcaoCampoAlteracaoRapida campoAlteracaoRapida, IEnumerable<ObjectId> referencias)
            : base(campoAlteracaoRapida)
        {
            Referencias = referencias;
        }

        public CampoAlteracaoRapidaListaReferencia()
        {
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used and the setter is never called.
        /// </summary>
        public virtual IEnumerable<ObjectId> Referencias { get; protected set; }
    }
}
