/*
 * Numbering sequence for restaurant delivery orders, kept per company. All constructor arguments
 * are forwarded unchanged to the base class. The only thing defined here is the sequence type,
 * which lets code that works with the base class tell this sequence apart.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaDeliveryRestaurante : SequenciaMovimentacao
    {
        public SequenciaDeliveryRestaurante(
            Int64 contador,
            ObjectId empresaReferencia,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo
        {
            get { return TipoSequenciaMovimentacao.DeliveryRestaurante; }
        }

        public SequenciaDeliveryRestaurante()
            : base()
        {
        }
    }
}
