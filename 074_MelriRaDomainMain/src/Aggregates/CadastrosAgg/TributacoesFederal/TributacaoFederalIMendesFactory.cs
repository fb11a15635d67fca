/*
 * Collects a reference and a rule group through chained setters that return the factory. Criar
 * then passes them, with the inherited Id, to the entity constructor.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal {
    public class TributacaoFederalIMendesFactory : EntityBaseFactory<TributacaoFederalIMendesFactory> {
        private ObjectId _tributacaoFederalReferencia;
        private GrupoRegraFiscal _grupoRegraFiscal;

        public virtual TributacaoFederalIMendesFactory SetarTributacaoFederalReferencia(ObjectId tributacaoFederalReferencia) {
            _tributacaoFederalReferencia = tributacaoFederalReferencia;
            return this;
        }
        public virtual TributacaoFederalIMendesFactory SetarGrupo(GrupoRegraFiscal grupoRegraFiscal) {
            _grupoRegraFiscal = grupoRegraFiscal;
            return this;
        }

        /// <summary>
        /// Unset fields go in as a default ObjectId and null. Each call returns a new entity, so
        /// one factory can produce several alike.
        /// </summary>
        public virtual TributacaoFederalIMendes Criar() {
            return new TributacaoFederalIMendes(_tributacaoFederalReferencia,
                _grupoRegraFiscal, Id);
        }
    }
}
