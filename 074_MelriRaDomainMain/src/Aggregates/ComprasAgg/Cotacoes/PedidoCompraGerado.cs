/*
 * Carries a reference to a purchase order generated from a quote: participant and movement
 * ObjectIds, order number and supplier name. Properties have protected setters, so once built they
 * change only through subclasses.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class PedidoCompraGerado
    {
        public PedidoCompraGerado(ObjectId participanteReferencia, ObjectId movimentacaoReferencia, long numero, string nomeFornecedor)
        {
            // Only the movement reference is checked; a default participant reference, any number
            // or a null supplier name are stored as given.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(movimentacaoReferencia), "O pedido de compra gerado não foi informado.");
            ParticipanteReferencia = participanteReferencia;
            MovimentacaoReferencia = movimentacaoReferencia;
            Numero = numero;
            NomeFornecedor = nomeFornecedor;
        }

        /// <summary>
        /// Skips the check above, leaving MovimentacaoReferencia at the default ObjectId.
        /// </summary>
        public PedidoCompraGerado()
        {
        }

        public virtual ObjectId ParticipanteReferencia { get; protected set; }
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        public virtual long Numero { get; protected set; }
        public virtual string NomeFornecedor { get; protected set; }
    }
}
