/*
 * Counter sequence for load manifests with no series, created among a company's defaults by
 * SequenciasMovimentacaoPadrao.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaRomaneioCarga : SequenciaMovimentacao
    {
        /// <summary>
        /// Hands every argument to SequenciaMovimentacao unchanged; ativo defaults to true and
        /// versao to a zero TimeSpan.
        /// </summary>
        public SequenciaRomaneioCarga(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.RomaneioCarga;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaRomaneioCarga()
        {
            ConstructorRelatorio();
        }
    }
}
