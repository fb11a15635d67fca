using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos
{
    /// <summary>
    /// Unlike the finance builders, this derives from FactoryEntityBase and keeps its own flag
    /// field.
    /// </summary>
    public class AbastecimentoSincronizacaoFactory : FactoryEntityBase<AbastecimentoSincronizacaoFactory>
    {
        /// <summary>
        /// Defaults to false, so records built without SetarSincronizado are unsynchronized.
        /// </summary>
        private bool _sincronizado;
        private ObjectId _registroAbastecimentoId;

        /// <summary>
        /// Define o Id do registro de abastecimento para o factory de AbastecimentoSincronizacao
        /// </summary>
        public virtual AbastecimentoSincronizacaoFactory SetarRegistroAbastecimentoId(ObjectId registroAbastecimentoId)
        {
            _registroAbastecimentoId = registroAbastecimentoId;
            return this;
        }

        /// <summary>
        /// Define se o registro está sincronizado para o factory de AbastecimentoSincronizacao
        /// </summary>
        public virtual AbastecimentoSincronizacaoFactory SetarSincronizado(bool sincronizado)
        {
            // Stored locally; no base Sincronizado property is used by this builder.
            _sincronizado = sincronizado;
            return this;
        }

        /// <summary>
        /// Retorna instância da entidade AbastecimentoSincronizacao
        /// </summary>
        public virtual AbastecimentoSincronizacao Criar() => new AbastecimentoSincronizacao(_registroAbastecimentoId, _sincronizado, Versao, Id);
    }
}
