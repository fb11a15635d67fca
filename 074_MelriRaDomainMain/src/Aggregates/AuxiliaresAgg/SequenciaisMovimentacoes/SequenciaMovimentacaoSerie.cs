/*
 * Abstract base for movement sequences that also carry a series code; the NFe and NFCe sequences
 * read Serie to build their descriptions.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    /// Sequencial de movimentação com serie
    /// </summary>
    public abstract class SequenciaMovimentacaoSerie : SequenciaMovimentacao
    {
        //Serie
        public virtual string Serie { get; protected set; }

        public SequenciaMovimentacaoSerie()
        {
            ConstructorRelatorio();
        }
    }
}
