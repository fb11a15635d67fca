/*
 * Builds indirect cost items, each holding a reference, a description and an amount. Criar returns
 * an empty instance. ComIncidenciaReferencia, ComDescricao and ComValor set a field on that same
 * instance and return it, so the calls can be chained. Build then copies the current three values
 * into a new object. Both constructors are private, so outside code can only get instances through
 * Criar and Build.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    /// <summary>
    /// Classe de ItemCustoIndireto
    /// </summary>
    public class ItemCustoIndireto
    {
        /// <summary>
        /// Construtor
        /// </summary>
        private ItemCustoIndireto()
        {

        }

        /// <summary>
        /// Construtor
        /// </summary>
        private ItemCustoIndireto(ObjectId incidenciaReferencia, string descricao, decimal valor)
        {
            IncidenciaReferencia = incidenciaReferencia;
            Descricao = descricao;
            Valor = valor;
        }
        #region Propertys

        /// <summary>
        /// Incidencia Referencia
        /// </summary>
        public virtual ObjectId IncidenciaReferencia { get; protected set; }

        /// <summary>
        /// Descricao
        /// </summary>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Valor
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        #endregion

        #region Functions

        /// <summary>
        /// Criar
        /// </summary>
        public static ItemCustoIndireto Criar()
        {
            // The returned instance serves as a mutable builder; its properties keep their
            // defaults until the Com methods set them.
            return new ItemCustoIndireto();
        }

        /// <summary>
        /// Com Incidencia Referencia
        /// </summary>
        public virtual ItemCustoIndireto ComIncidenciaReferencia(string referencia)
        {
            // The text reference is turned into an ObjectId through HelperObjectId before it is
            // stored.
            IncidenciaReferencia = HelperObjectId.TryParseReferencia(referencia);
            return this;
        }

        /// <summary>
        /// Com Descricao
        /// </summary>
        public virtual ItemCustoIndireto ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// Com Valor
        /// </summary>
        public virtual ItemCustoIndireto ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        /// <summary>
        /// Build
        /// </summary>
        public virtual ItemCustoIndireto Build()
        {
            // Returns a separate object, so later Com calls on this builder do not change items
            // that were already built. All three values are value types or immutable strings.
            return new ItemCustoIndireto(IncidenciaReferencia, Descricao, Valor);
        }


        #endregion
    }
}
