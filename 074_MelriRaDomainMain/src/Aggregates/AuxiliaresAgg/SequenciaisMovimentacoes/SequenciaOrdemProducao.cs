/*
 * Counter sequence for production orders with no series; SequenciasMovimentacaoPadrao includes
 * this type among the defaults it builds for a company.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaOrdemProducao : SequenciaMovimentacao
    {
        public SequenciaOrdemProducao(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// Fixed type value; SequenciasMovimentacaoPadrao asks the factory for this kind by the
        /// same OrdemProducao enum member.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.OrdemProducao;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaOrdemProducao()
        {
            ConstructorRelatorio();
        }
    }
}
