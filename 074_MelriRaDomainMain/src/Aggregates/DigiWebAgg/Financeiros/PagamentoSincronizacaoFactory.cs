/*
 * Fluent builder: SetarPagamentoId saves the payment id, and Criar pairs it with the inherited
 * Sincronizado, Versao and Id to build a PagamentoSincronizacao.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class PagamentoSincronizacaoFactory : ObjetoDigiWebFactory<PagamentoSincronizacaoFactory>
    {
        private ObjectId _pagamentoId;

        public virtual PagamentoSincronizacaoFactory SetarPagamentoId(ObjectId pagamentoId)
        {
            _pagamentoId = pagamentoId;
            return this;
        }

        /// <summary>
        /// Calls that set the same value twice keep only the last value.
        /// </summary>
        public virtual PagamentoSincronizacao Criar() => new PagamentoSincronizacao(_pagamentoId, Sincronizado, Versao, Id);
    }
}
