/*
 * Numbering sequence for CTe documents, kept per series and company. Both constructors hand all
 * state to the series-aware base class. This class only fixes the sequence type and builds a
 * readable description of where the sequence stands.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaCTe : SequenciaMovimentacaoSerie
    {
        public SequenciaCTe(
            Int64 contador,
            String serie,
            ObjectId empresaReferencia,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(contador,serie, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// Joins series and current counter, so series "1" with counter 42 gives "Série: 1 Número
        /// atual: 42".
        /// </summary>
        public override String Descricao
        {
            get { return "Série: " + this.Serie + " Número atual: " + this.Contador; }
        }

        public override TipoSequenciaMovimentacao Tipo
        {
            get { return TipoSequenciaMovimentacao.CTe; }
        }

        public SequenciaCTe()
            : base()
        {
        }
    }
}
