/*
 * Fluent builder for ContaSincronizacao: SetarContaId stores the account id, and Criar joins it
 * with the Sincronizado, Versao and Id values inherited from ObjetoDigiWebFactory.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class ContaSincronizacaoFactory : ObjetoDigiWebFactory<ContaSincronizacaoFactory>
    {
        private ObjectId _contaId;

        public virtual ContaSincronizacaoFactory SetarContaId(ObjectId contaId)
        {
            _contaId = contaId;
            return this;
        }

        /// <summary>
        /// If SetarContaId was never called, the reference passed is default(ObjectId).
        /// </summary>
        public virtual ContaSincronizacao Criar() => new ContaSincronizacao(_contaId, Sincronizado, Versao, Id);
    }
}
