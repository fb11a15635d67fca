/*
 * Holds a cash-withdrawal amount with a MongoDB ObjectId, built by chaining ComId and ComValor
 * after Criar, each returning a copy. A companion specification matches every stored entry.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ValorSangriaLocal : IEntity<ObjectId>
    {
        private ValorSangriaLocal()
        {
        }

        private ValorSangriaLocal(ObjectId id, decimal valor)
        {
            Id = id;
            Valor = valor;
        }

        public ObjectId Id { get; protected set; }

        public decimal Valor { get; protected set; }

        public static ValorSangriaLocal Criar()
        {
            return new ValorSangriaLocal();
        }

        public ValorSangriaLocal ComId(string id)
        {
            // ObjectId.Parse throws on any string that is not a valid 24-character hexadecimal id.
            Id = ObjectId.Parse(id);
            return Build();
        }

        public ValorSangriaLocal ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        private ValorSangriaLocal Build()
        {
            return new ValorSangriaLocal(Id, Valor);
        }

        /// <summary>
        /// An empty list for every instance of this type.
        /// </summary>
        public IReadOnlyCollection<string> InformacoesPesquisa { get; } = new List<string>();
    }

    public static class ValorSangriaLocalSpecifications
    {
        public static ISpecification<ValorSangriaLocal> All()
        {
            // TrueSpecification accepts every entity, so a query using it returns all records.
            return new TrueSpecification<ValorSangriaLocal>();
        }
    }
}
