/*
 * Per-company counter reported as LoteConciliacaoFinanceira; it inherits the counter and
 * company-reference checks, storage and the "Número atual" description from SequenciaMovimentacao
 * and only fixes Tipo.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaLoteConciliacaoFinanceira : SequenciaMovimentacao
    {
        public SequenciaLoteConciliacaoFinanceira(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.LoteConciliacaoFinanceira;

        /// <summary>
        /// The parameterless form skips the base constructor's checks, leaving Contador at 0.
        /// </summary>
        public SequenciaLoteConciliacaoFinanceira()
        {
        }
    }
}
