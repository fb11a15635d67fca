/*
 * Series-aware sequence reported as MDFe; it extends SequenciaMovimentacaoSerie and shows the
 * series before the counter in its description.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaMDFe : SequenciaMovimentacaoSerie
    {
        public SequenciaMDFe(long contador, string serie, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(contador, serie, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// With Serie "1" and Contador 15 this gives "Série: 1 Número atual: 15"; a null Serie
        /// leaves "Série:  Número atual: 15".
        /// </summary>
        public override string Descricao => "Série: " + Serie + " Número atual: " + Contador;

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.MDFe;

        public SequenciaMDFe()
        {
        }
    }
}
