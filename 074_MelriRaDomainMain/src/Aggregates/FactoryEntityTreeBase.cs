/*
 * Adds a description, a unique code and a predecessor unique code to the builder chain, each kept
 * in a protected field for the concrete builder to read.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates
{
    public abstract class FactoryEntityTreeBase<T> : FactoryEntityBase<T> where T : FactoryEntityTreeBase<T>
    {
        protected string _descricao;
        protected string _codigoUnico;
        protected string _codigoUnicoAntecessor;

        public virtual T SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return (T)this;
        }

        public virtual T SetarCodigoUnico(string codigoUnico)
        {
            _codigoUnico = codigoUnico;

            return (T)this;
        }

        /// <summary>
        /// Stored exactly as given: nothing here checks it against the unique code, checks that it
        /// exists, or rejects null.
        /// </summary>
        public virtual T SetarCodigoUnicoAntecessor(string codigoUnicoAntecessor)
        {
            _codigoUnicoAntecessor = codigoUnicoAntecessor;

            return (T)this;
        }
    }
}
