/*
 * Identifies a SequenciaMovimentacao counter as the UltimoNSUNFe kind; Tipo always returns that
 * member, whatever contador or empresaReferencia hold.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaUltimoNSUNFe : SequenciaMovimentacao
    {
        /// <summary>
        /// Unless the caller supplies them, the base receives ativo true, a zero TimeSpan for
        /// versao and a default ObjectId for id.
        /// </summary>
        public SequenciaUltimoNSUNFe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(contador, empresaReferencia, ativo, versao, id)
        { }
        public override TipoSequenciaMovimentacao Tipo
        {
            get { return TipoSequenciaMovimentacao.UltimoNSUNFe; }
        }

        public SequenciaUltimoNSUNFe()
        {

        }

    }
}
