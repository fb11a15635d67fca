/*
 * Numbering sequence for quotations, kept per company. The counter and the other state are handled
 * wholly by the base class. This subclass contributes nothing but the constant sequence type that
 * its Tipo property returns.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaCotacao : SequenciaMovimentacao
    {
        public SequenciaCotacao(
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
            get { return TipoSequenciaMovimentacao.Cotacao; }
        }

        public SequenciaCotacao()
            : base()
        {
        }
    }
}
