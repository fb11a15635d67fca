/*
 * Numbering sequence for contracts, kept per company. The constructors forward every argument to
 * the base class. A sequence built without ativo starts active. The only behaviour added is the
 * fixed sequence type that sets this sequence apart from the others.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaContrato : SequenciaMovimentacao
    {
        public SequenciaContrato(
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
            get { return TipoSequenciaMovimentacao.Contrato; }
        }

        public SequenciaContrato()
            : base()
        {
        }
    }
}
