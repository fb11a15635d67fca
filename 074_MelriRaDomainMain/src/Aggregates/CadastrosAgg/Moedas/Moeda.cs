using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas
{
    /// <summary>
    /// Aggregate Root & Entity class
    /// </summary>
    [CollectionName("Moedas")]
    public class Moeda : Entity
    {
        /// <summary>
        /// Because cotacao must be above zero, the default of 0 always fails the check, so callers
        /// have to pass a rate explicitly.
        /// </summary>
        public Moeda(string descricao, decimal cotacao = 0, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            //Ao chamar o construtivo base (da class 'entity') ele dispara as validações referentes a 'Entity'
            : base(ativo, versao, id)
        {
            // Descricao must be 1 to 100 characters; the base constructor has already run its own
            // checks before this point.
            AssertionConcern.AssertArgumentLength(descricao, 1, 100, string.Format(Resources.Messages.exception_Invalido, "descricao", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(cotacao > 0, string.Format(Resources.Messages.exception_ValorIgualAZero, "cotacao", this.GetType().Name));

            //pós validação
            Descricao = descricao;
            // Split with an empty separator array splits on whitespace, so "Real Brasileiro" adds
            // the terms "Real" and "Brasileiro".
            Cotacao = cotacao;

            //adiciona informação de pesquisa
            this.AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));
        }

        /// <summary>
        /// The parameterless constructor skips every check and leaves Descricao null.
        /// </summary>
        public Moeda()
        {
        }

        #region Properties Mapping

        public virtual string Descricao { get; protected set; }

        public virtual decimal Cotacao { get; protected set; }

        #endregion
    }
}
