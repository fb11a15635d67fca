/*
 * ItemCustoIndireto holds one indirect cost item: a cost-incidence reference, a description and a
 * percentage. It follows the same builder pattern as ItemCusto. Criar returns an empty instance,
 * the Com methods mutate it and return it for chaining, and Build copies the values into a fresh
 * object.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    public class ItemCustoIndireto
    {
        public virtual ObjectId IncidenciaCustoReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        /// <summary>
        /// Both constructors are private, so outside code can only get instances through Criar and
        /// Build.
        /// </summary>
        private ItemCustoIndireto()
        {
        }

        private ItemCustoIndireto(ObjectId incidenciaCustoReferencia, string descricao, decimal percentual)
        {
            IncidenciaCustoReferencia = incidenciaCustoReferencia;
            Descricao = descricao;
            Percentual = percentual;
        }

        public static ItemCustoIndireto Criar()
        {
            return new ItemCustoIndireto();
        }

        public virtual ItemCustoIndireto ComIncidenciaCustoReferencia(string id)
        {
            // The text id is turned into an ObjectId with TryParseReferencia when it is set.
            IncidenciaCustoReferencia = id.TryParseReferencia();
            return this;
        }

        public virtual ItemCustoIndireto ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// No bounds are enforced here, and CustoIndireto does not check its items' percentages
        /// either.
        /// </summary>
        public virtual ItemCustoIndireto ComPercentual(decimal percentual)
        {
            Percentual = percentual;
            return this;
        }

        public virtual ItemCustoIndireto Build()
        {
            // Build returns a new instance, so further Com calls on the builder do not affect
            // items already built.
            return new ItemCustoIndireto(IncidenciaCustoReferencia, Descricao, Percentual);
        }
    }
}
