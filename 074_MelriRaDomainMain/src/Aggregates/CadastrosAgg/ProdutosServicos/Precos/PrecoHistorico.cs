/*
 * Immutable record of one price value, the user who set it and the price it refers to; the time of
 * the change is not stored separately but read from the creation timestamp embedded in Id.
 */
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    /// <summary>
    /// Esse struct contera todos os valores referente ao valor e quem alterou
    /// </summary>
    public struct PrecoHistorico
    {
        private readonly decimal _preco;
        private readonly ObjectId _id;
        private readonly ObjectId _precoReferencia;
        private readonly string _nomeUsuario;

        public PrecoHistorico(decimal preco, ObjectId id, ObjectId precoReferencia, string nomeUsuario)
        {
            _id = id;
            _preco = preco;
            _precoReferencia = precoReferencia;
            _nomeUsuario = nomeUsuario;
        }
        public decimal Preco
        {
            get { return _preco; }
        }
        public ObjectId Id
        {
            get { return _id; }
        }
        public ObjectId PrecoReferencia
        {
            get { return _precoReferencia; }
        }
        public string NomeUsuario
        {
            get { return _nomeUsuario; }
        }
        public DateTime Data
        {
            get
            {
                // ObjectId timestamps have one-second resolution, so Data is only that precise;
                // the value is converted to the local time zone of the machine running the code.
                return TimeZoneInfo.ConvertTime(Id.CreationTime, TimeZoneInfo.Local);
            }
        }
    }
}
