/*
 * Defines a stored entity with a numeric code, a description and a free-form text, kept in the
 * InformacoesExtras collection. The main constructor checks that both texts have length at least
 * 1, then adds the description's words to the base class's search terms. Duplicar copies
 * description and text into an InformacaoExtraFactory and builds a new entity from it.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras
{
    [CollectionName("InformacoesExtras")]
    public class InformacaoExtra : Entity
    {
        public InformacaoExtra(long codigo, string descricao, string informacao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
        {
            // Both checks run before any property is assigned, and the message names the field and
            // this type.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentLength(informacao, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, "Informacao", GetType().Name));
            Codigo = codigo;
            Descricao = descricao;
            Informacao = informacao;
            // Split() with no separator breaks on whitespace, so "Queijo minas frescal" adds three
            // terms; it runs after Descricao is assigned.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        [UniqueProperty("Codigo")]
        public virtual long Codigo { get; protected set; }
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Pode ser qualquer informação em quantidade grande de caracteres
        /// </summary>
        public virtual string Informacao { get; protected set; }

        /// <summary>
        /// Because the setter is protected, this is the only public way to change Codigo after
        /// construction.
        /// </summary>
        public virtual void SetarCodigo(long codigo)
        {
            Codigo = codigo;
        }

        /// <summary>
        /// Codigo is never passed to the factory, so the copy gets the factory's default code of 0.
        /// </summary>
        public virtual InformacaoExtra Duplicar()
        {
            return IniciarFactory().Criar();
        }

        protected virtual InformacaoExtraFactory IniciarFactory()
        {
            return FluentFactory<InformacaoExtraFactory>.Init().SetarDescricao(Descricao).SetarInformacao(Informacao);
        }

        /// <summary>
        /// Leaves every property at its default and skips the length checks and search terms of the
        /// other constructor.
        /// </summary>
        public InformacaoExtra()
        {

        }
    }
}
