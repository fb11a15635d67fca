/*
 * Counter sequence for pre-sales with no series, listed among the default sequences built for each
 * company.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaPreVenda : SequenciaMovimentacao
    {
        public SequenciaPreVenda(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.PreVenda;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaPreVenda()
        {
            // This path receives no counter, company or id; ConstructorRelatorio is the only setup
            // this body performs.
            ConstructorRelatorio();
        }
    }
}
