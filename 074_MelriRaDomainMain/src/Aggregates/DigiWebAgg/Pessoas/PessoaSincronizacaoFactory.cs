/*
 * Fluent builder for PessoaSincronizacao. Criar passes the person id as the reference, together
 * with the synchronized flag, Versao and Id.
 */
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas
{
    public class PessoaSincronizacaoFactory : ObjetoDigiWebFactory<PessoaSincronizacaoFactory>
    {
        #region Campos

        /// <summary>
        /// Stays default until SetarPessoaId is called. Criar passes it as referencia, which the
        /// base constructor rejects if empty.
        /// </summary>
        private ObjectId _pessoaId;

        #endregion

        #region Setar

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PessoaSincronizacaoFactory SetarPessoaId(ObjectId pessoaId)
        {
            _pessoaId = pessoaId;
            return this;
        }

        #endregion

        #region FactoryMethod

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PessoaSincronizacao Criar()
        {
            // The person id comes first, matching the PessoaSincronizacao constructor order rather
            // than the base order.
            return new PessoaSincronizacao(_pessoaId, Sincronizado, Versao, Id);
        }

        #endregion
    }
}
