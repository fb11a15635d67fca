/*
 * Counter sequence for purchase orders without a series; unlike most of its siblings, it is absent
 * from the SequenciasMovimentacaoPadrao defaults.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaPedidoCompra : SequenciaMovimentacao
    {
        /// <summary>
        /// All arguments go unchanged to SequenciaMovimentacao; versao defaults to a zero TimeSpan
        /// and ativo to true.
        /// </summary>
        public SequenciaPedidoCompra(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.PedidoCompra;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaPedidoCompra()
        {
            ConstructorRelatorio();
        }
    }
}
