/*
 * Abstract base for the operation-nature entities stored in the NaturezasOperacao collection,
 * holding a code, a description, a base type and an active flag. The full constructor checks the
 * description length before it assigns anything. The parameterless constructor leaves the fields
 * at their defaults. After creation, only SetarCodigo, Ativar and Desativar change state.
 */
using System.Diagnostics.CodeAnalysis;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    [CollectionName("NaturezasOperacao")]
    public abstract class NaturezaOperacaoBase : EntityBase, INaturezaOperacao
    {
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected NaturezaOperacaoBase(long codigo, string descricao, TipoBaseNaturezaOperacao tipoBaseNaturezaOperacao, ObjectId id = default(ObjectId), bool ativo = true)
            : base(id)
        {
            // The bounds 1 to 60 go to AssertionConcern before any assignment. The message names
            // Descricao and the runtime subclass, for example NaturezaOperacaoCompra.
            AssertionConcern.AssertArgumentLength(descricao, 1, 60, string.Format(Messages.exception_Invalido, nameof(Descricao), GetType().Name));

            Codigo = codigo;
            Descricao = descricao;
            TipoBaseNaturezaOperacao = tipoBaseNaturezaOperacao;
            Ativo = ativo;
        }

        public NaturezaOperacaoBase()
        {
        }

        public virtual long Codigo { get; protected set; }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// When a stored document lacks this element, the MongoDB serializer fills in
        /// OutrasSaidasNaoPreestabelecidas.
        /// </summary>
        [BsonDefaultValue(TipoBaseNaturezaOperacao.OutrasSaidasNaoPreestabelecidas)]
        public virtual TipoBaseNaturezaOperacao TipoBaseNaturezaOperacao { get; protected set; }

        /// <summary>
        /// Objects built through the parameterless constructor also start active.
        /// </summary>
        public virtual bool Ativo { get; protected set; } = true;

        #region INaturezaOperacaoSaidaEntrada

        public virtual void SetarCodigo(long codigo)
        {
            Codigo = codigo;
        }

        public virtual void Ativar()
        {
            Ativo = true;
        }

        public virtual void Desativar()
        {
            Ativo = false;
        }

        #endregion
    }
}
