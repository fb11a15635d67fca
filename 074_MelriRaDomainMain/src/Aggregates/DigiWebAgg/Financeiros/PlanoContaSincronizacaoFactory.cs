/*
 * Chainable builder: SetarPlanoContaId keeps the chart id, and Criar joins it with the
 * Sincronizado, Versao and Id from ObjetoDigiWebFactory.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class PlanoContaSincronizacaoFactory : ObjetoDigiWebFactory<PlanoContaSincronizacaoFactory>
    {
        private ObjectId _planoContaId;

        public virtual PlanoContaSincronizacaoFactory SetarPlanoContaId(ObjectId planoContaId)
        {
            _planoContaId = planoContaId;
            return this;
        }

        /// <summary>
        /// If SetarPlanoContaId was never called, default(ObjectId) is used as the reference.
        /// </summary>
        public virtual PlanoContaSincronizacao Criar() => new PlanoContaSincronizacao(_planoContaId, Sincronizado, Versao, Id);
    }
}
