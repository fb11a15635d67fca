/*
 * Represents an account's balance for a company as an entity tagged with the collection name
 * SaldosConta. The four-argument constructor assigns a freshly generated ObjectId plus the given
 * account, company and value, and starts with no description and an inactive flag.
 * ComContaDescricao and ComContaAtivo can then be chained on the result to fill those two fields.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    [CollectionName("SaldosConta")]
    public class SaldoConta : EntityBase
    {
        #region Construtores

        public SaldoConta(MongoDB.Bson.ObjectId contaReferencia, MongoDB.Bson.ObjectId empresaReferencia, decimal valor)
        {
            Id = MongoDB.Bson.ObjectId.GenerateNewId();
            ContaReferencia = contaReferencia;
            EmpresaReferencia = empresaReferencia;
            Valor = valor;
            ContaDescricao = null;
            ContaAtivo = false;
        }

        /// <summary>
        /// Leaves Id and every property at its default, unlike the other constructor, which
        /// generates an Id.
        /// </summary>
        public SaldoConta()
        {
        }

        #endregion

        #region Propriedades

        public virtual MongoDB.Bson.ObjectId ContaReferencia { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual MongoDB.Bson.ObjectId EmpresaReferencia { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns the same instance so the call can follow the constructor directly.
        /// </summary>
        public virtual SaldoConta ComContaDescricao(string descricao)
        {
            ContaDescricao = descricao;
            return this;
        }

        public virtual SaldoConta ComContaAtivo(bool ativo)
        {
            ContaAtivo = ativo;
            return this;
        }

        #endregion
        public virtual string ContaDescricao { get; protected set; }
        public virtual bool ContaAtivo { get; protected set; }
    }
}
