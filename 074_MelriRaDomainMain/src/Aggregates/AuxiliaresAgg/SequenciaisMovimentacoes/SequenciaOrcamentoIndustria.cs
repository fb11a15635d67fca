/*
 * Counter sequence for industry quotes with no series, one of the defaults that
 * SequenciasMovimentacaoPadrao creates for a company.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaOrcamentoIndustria : SequenciaMovimentacao
    {
        /// <summary>
        /// ativo defaults to true and versao to a zero TimeSpan, so passing only a counter and a
        /// company yields an active sequence.
        /// </summary>
        public SequenciaOrcamentoIndustria(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.OrcamentoIndustria;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaOrcamentoIndustria()
        {
            ConstructorRelatorio();
        }
    }
}
