using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais
{
    public class VersaoProcessos : Entity
    {
        /// <summary>
        /// Ativo, Versao and Id default to active, a zero TimeSpan and an empty ObjectId, and all
        /// three go to Entity.
        /// </summary>
        public VersaoProcessos(long codigoVersao, Action acao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
        {
            CodigoVersao = codigoVersao;
            Acao = acao;
        }

        /// <summary>
        /// Usado para poder consultar por codigo
        /// sabendo que poderá haver muitos registros
        /// com um mesmo codigoVersao
        /// </summary>
        public virtual long CodigoVersao { get; protected set; }

        public virtual Action Acao { get; protected set; }

        /// <summary>
        /// Parameterless constructor that leaves every property at its default.
        /// </summary>
        public VersaoProcessos()
        {

        }
    }
}
