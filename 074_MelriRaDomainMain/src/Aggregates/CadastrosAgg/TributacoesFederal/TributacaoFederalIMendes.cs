/*
 * Entity linking a federal taxation reference to a fiscal rule group, marked for the
 * TributacoesFederalIMendes collection with an index on the reference.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal {

    [CollectionName("TributacoesFederalIMendes")]
    public class TributacaoFederalIMendes : EntityBase {

        [Index]
        public virtual ObjectId TributacaoFederalReferencia { get; protected set; }
        public virtual GrupoRegraFiscal GrupoRegraFiscal { get; protected set; }

        public TributacaoFederalIMendes(ObjectId tributacaoFederalReferencia,
            GrupoRegraFiscal grupoRegraFiscal,
            ObjectId id = new ObjectId()) {

            // Id is assigned only when a non-default ObjectId is passed; otherwise it keeps
            // whatever EntityBase sets.
            if (id != new ObjectId()) {
                Id = id;
            }
            TributacaoFederalReferencia = tributacaoFederalReferencia;

            GrupoRegraFiscal = grupoRegraFiscal;
        }

        public TributacaoFederalIMendes() { }

    }
}
