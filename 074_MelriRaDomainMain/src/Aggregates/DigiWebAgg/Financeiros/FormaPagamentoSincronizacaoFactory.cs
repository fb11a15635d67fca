/*
 * Chainable builder: SetarFormaPagamentoId keeps the payment-method id, and Criar builds a
 * FormaPagamentoSincronizacao from it plus the inherited Sincronizado, Versao and Id.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class FormaPagamentoSincronizacaoFactory : ObjetoDigiWebFactory<FormaPagamentoSincronizacaoFactory>
    {
        private ObjectId _formaPagamentoId;

        public virtual FormaPagamentoSincronizacaoFactory SetarFormaPagamentoId(ObjectId formaPagamentoId)
        {
            _formaPagamentoId = formaPagamentoId;
            return this;
        }

        /// <summary>
        /// Each call returns a new instance built from the current field values, so repeated calls
        /// give equal but separate objects.
        /// </summary>
        public virtual FormaPagamentoSincronizacao Criar() => new FormaPagamentoSincronizacao(_formaPagamentoId, Sincronizado, Versao, Id);
    }
}
