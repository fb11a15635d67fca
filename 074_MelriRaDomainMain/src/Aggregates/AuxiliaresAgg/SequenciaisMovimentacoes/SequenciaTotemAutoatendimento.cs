/*
 * Marks a SequenciaMovimentacao counter as the TotemAutoatendimento kind by overriding Tipo with
 * that fixed enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaTotemAutoatendimento : SequenciaMovimentacao
    {
        /// <summary>
        /// Forwards every argument unchanged to the base. When omitted, ativo defaults to true,
        /// versao to a zero TimeSpan and id to the default ObjectId.
        /// </summary>
        public SequenciaTotemAutoatendimento(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(contador, empresaReferencia, ativo, versao, id)
        { }
        public override TipoSequenciaMovimentacao Tipo
        {
            get { return TipoSequenciaMovimentacao.TotemAutoatendimento; }
        }

        public SequenciaTotemAutoatendimento()
        {

        }

    }
}
