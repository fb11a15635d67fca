/*
 * Per-company counter reported as LoteNFSe, taking validation and storage from
 * SequenciaMovimentacao.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaLoteNFSe : SequenciaMovimentacao
    {
        public SequenciaLoteNFSe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.LoteNFSe;

        public SequenciaLoteNFSe()
        {
        }
    }
}
