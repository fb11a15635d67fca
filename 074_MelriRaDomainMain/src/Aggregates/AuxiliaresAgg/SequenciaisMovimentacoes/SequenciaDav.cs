/*
 * Sequence of the Dav kind: a per-company counter whose validation, storage and description all
 * come from SequenciaMovimentacao, with only the reported Tipo fixed to Dav.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaDav : SequenciaMovimentacao
    {
        public SequenciaDav(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(contador, empresaReferencia, ativo, versao, id)
        {

        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.Dav;

        public SequenciaDav()
        {
        }
    }
}
