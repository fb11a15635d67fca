/*
 * ItemCusto holds one cost item: a cost-incidence reference, a description and a percentage that
 * Custo adds into its total. Criar returns an empty instance, the Com methods change that instance
 * and return it, and Build copies the values into a new object.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos
{
    public class ItemCusto
    {
        public virtual ObjectId IncidenciaCustoReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual decimal Percentual { get; protected set; }

        private ItemCusto()
        {
        }

        private ItemCusto(ObjectId incidenciaCustoReferencia, string descricao, decimal percentual)
        {
            IncidenciaCustoReferencia = incidenciaCustoReferencia;
            Descricao = descricao;
            Percentual = percentual;
        }

        public static ItemCusto Criar()
        {
            return new ItemCusto();
        }

        /// <summary>
        /// The text id is converted with TryParseReferencia here, when it is set.
        /// </summary>
        public virtual ItemCusto ComIncidenciaCustoReferencia(string id)
        {
            IncidenciaCustoReferencia = id.TryParseReferencia();
            return this;
        }

        public virtual ItemCusto ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// No range check happens here. Only the sum over all items is limited, by Custo.
        /// </summary>
        public virtual ItemCusto ComPercentual(decimal percentual)
        {
            Percentual = percentual;
            return this;
        }

        /// <summary>
        /// The result is a separate instance, so later Com calls on the builder leave the built
        /// item unchanged.
        /// </summary>
        public virtual ItemCusto Build()
        {
            return new ItemCusto(IncidenciaCustoReferencia, Descricao, Percentual);
        }
    }
}
