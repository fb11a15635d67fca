/*
 * Builds a Fornecedor from a payment-method id given as text. The setter returns the factory so
 * calls can be chained.
 */
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class FornecedorFactory
    {
        private ObjectId formaPagamentoReferencia;

        public virtual Fornecedor Criar()
        {
            return new Fornecedor(this.formaPagamentoReferencia);
        }

        public virtual FornecedorFactory SetarFormaPagamentoReferencia(String formaPagamentoReferencia)
        {
            // The parse result is ignored, so text that does not parse leaves the field at the
            // default ObjectId.
            ObjectId.TryParse(formaPagamentoReferencia, out this.formaPagamentoReferencia);
            return this;
        }
    }
}
