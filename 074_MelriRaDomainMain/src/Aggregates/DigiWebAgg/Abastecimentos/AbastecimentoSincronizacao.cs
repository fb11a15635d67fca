using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos
{
    /// <summary>
    /// Entidade de Aggregate do tipo Entidade, representa o objeto de domínio AbastecimentoSincronizacao.
    /// Permite criação através da classe AbastecimentoSincronizacaoFactory
    /// </summary>
    public class AbastecimentoSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// Fuel record id is the reference; order is swapped when passed to the base.
        /// </summary>
        public AbastecimentoSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {
        }

        /// <summary>
        /// Construtor da entidade
        /// </summary>
        public AbastecimentoSincronizacao()
        {
        }
    }
}
