/*
 * Counter sequence for NFSe RPS with no series; its type, RpsNFSe, differs from the NFSe type that
 * the defaults list creates.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaRpsNFSe : SequenciaMovimentacao
    {
        /// <summary>
        /// Arguments pass unchanged to SequenciaMovimentacao; when the defaults are used, the
        /// sequence starts active with a zero versao.
        /// </summary>
        public SequenciaRpsNFSe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.RpsNFSe;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaRpsNFSe()
        {
            ConstructorRelatorio();
        }
    }
}
