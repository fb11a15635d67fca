/*
 * Counter sequence for manifests of electronic transport documents, kept apart from the plain
 * ConhecimentoTransporteEletronico sequence, which has its own type value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaRomaneioConhecimentoTransporteEletronico : SequenciaMovimentacao
    {
        public SequenciaRomaneioConhecimentoTransporteEletronico(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// This enum member is the last one requested in SequenciasMovimentacaoPadrao, so its
        /// default sequence is the final item of that list.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.RomaneioConhecimentoTransporteEletronico;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaRomaneioConhecimentoTransporteEletronico()
        {
            ConstructorRelatorio();
        }
    }
}
