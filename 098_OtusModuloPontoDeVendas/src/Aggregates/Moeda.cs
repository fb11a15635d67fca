/*
 * A currency with a description and an exchange rate, stored as a MongoDB entity in the "Moedas"
 * collection, where extra document fields are ignored on read. The constructor indexes each
 * whitespace-separated word of the description for searching, so "Dolar americano" adds "Dolar"
 * and "americano". A null description throws there.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    [CollectionName("Moedas")]
    [MongoDB.Bson.Serialization.Attributes.BsonIgnoreExtraElements]
    public class Moeda : Entity
    {
        public Moeda(string descricao, decimal cotacao = default(decimal), bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            Descricao = descricao;
            Cotacao = cotacao;
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public string Descricao { get; protected set; }
        public decimal Cotacao { get; protected set; }
    }
}
