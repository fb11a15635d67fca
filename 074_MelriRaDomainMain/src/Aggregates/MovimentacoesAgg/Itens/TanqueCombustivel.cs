/*
 * Fuel tank data for a movement item, set through a fluent chain. Init gives an empty instance,
 * each Com method sets one field on it and returns the same object, and Build copies the five
 * values into a new instance. The setters are protected, so outside code changes values only
 * through this chain.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class TanqueCombustivel
    {
        #region Construtores
        /// <summary>
        /// Parameterless constructor used by Init. Because it is private, outside code can create
        /// an instance only through Init.
        /// </summary>
        private TanqueCombustivel() { }

        private TanqueCombustivel(ObjectId tanqueReferencia, int numero, string descricao, decimal quantidade, decimal quantidadeAplicadoFatorConversao)
        {
            TanqueReferencia = tanqueReferencia;
            Numero = numero;
            Descricao = descricao;
            Quantidade = quantidade;
            QuantidadeAplicadoFatorConversao = quantidadeAplicadoFatorConversao;
        }
        #endregion
        #region Propriedades
        public virtual ObjectId TanqueReferencia { get; protected set; }

        public virtual Int32 Numero { get; protected set; }

        public virtual String Descricao { get; protected set; }

        public virtual Decimal Quantidade { get; protected set; }

        public virtual Decimal QuantidadeAplicadoFatorConversao { get; protected set; }

        #endregion
        #region Metodos
        public static TanqueCombustivel Init()
        {
            return new TanqueCombustivel();
        }

        public virtual TanqueCombustivel ComTanqueReferencia(String tanqueReferencia)
        {
            // ObjectId.Parse throws if the string is not a valid ObjectId, and the previous
            // reference is then left unchanged.
            this.TanqueReferencia = ObjectId.Parse(tanqueReferencia);

            return this;
        }

        public virtual TanqueCombustivel ComNumeroTanque(Int32 numero)
        {
            this.Numero = numero;

            return this;
        }

        public virtual TanqueCombustivel ComDescricao(String descricao)
        {
            this.Descricao = descricao;

            return this;
        }

        public virtual TanqueCombustivel ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;

            return this;
        }

        public virtual TanqueCombustivel ComQuantidadeAplicadoFatorConversao(decimal quantidadeAplicadoFatorConversao)
        {
            this.QuantidadeAplicadoFatorConversao = quantidadeAplicadoFatorConversao;

            return this;
        }

        /// <summary>
        /// Build returns a separate object, so later Com calls on the builder instance do not
        /// change one that was already built.
        /// </summary>
        public virtual TanqueCombustivel Build()
        {
            return new TanqueCombustivel(this.TanqueReferencia, this.Numero, this.Descricao, this.Quantidade, this.QuantidadeAplicadoFatorConversao);
        }
        #endregion
    }
}
