/*
 * Fluent builder: SetarRecebimentoId stores the receipt id, and Criar builds a
 * RecebimentoSincronizacao from it with the Sincronizado, Versao and Id inherited from
 * ObjetoDigiWebFactory.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class RecebimentoSincronizacaoFactory : ObjetoDigiWebFactory<RecebimentoSincronizacaoFactory>
    {
        private ObjectId _recebimentoId;

        public virtual RecebimentoSincronizacaoFactory SetarRecebimentoId(ObjectId recebimentoId)
        {
            _recebimentoId = recebimentoId;
            return this;
        }

        /// <summary>
        /// Reads the current field values on each call, so later setter calls affect only objects
        /// created afterwards.
        /// </summary>
        public virtual RecebimentoSincronizacao Criar() => new RecebimentoSincronizacao(_recebimentoId, Sincronizado, Versao, Id);
    }
}
