/*
 * Chainable builder: SetarMovimentoContaId records the movement id, and Criar combines it with the
 * Sincronizado, Versao and Id held by ObjetoDigiWebFactory.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class MovimentoContaSincronizacaoFactory : ObjetoDigiWebFactory<MovimentoContaSincronizacaoFactory>
    {
        private ObjectId _movimentoContaId;

        public virtual MovimentoContaSincronizacaoFactory SetarMovimentoContaId(ObjectId movimentoContaId)
        {
            _movimentoContaId = movimentoContaId;
            return this;
        }

        /// <summary>
        /// An id that was never set reaches the constructor as default(ObjectId); nothing here
        /// checks for that.
        /// </summary>
        public virtual MovimentoContaSincronizacao Criar() => new MovimentoContaSincronizacao(_movimentoContaId, Sincronizado, Versao, Id);
    }
}
