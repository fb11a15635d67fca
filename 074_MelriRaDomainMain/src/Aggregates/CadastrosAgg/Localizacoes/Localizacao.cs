/*
 * Defines a location entity stored in the Localizacoes collection and built through a fluent
 * builder. Criar returns an empty instance, and the Com methods set Id, Versao, Ativo and
 * Descricao on it and return that same instance. Build then passes those values to the validating
 * constructor, which returns a new instance whose search terms come from Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using System;

using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes
{
    [CollectionName("Localizacoes")]
    public class Localizacao : Entity
    {
        /// <summary>
        /// Construtor privado sem argumentos para atender os frameworks de serialização
        /// e mapeamento objeto-relacional (e.g. NHibernate).
        /// </summary>
        private Localizacao() : base()
        {
        }

        /// <summary>
        /// Construtor parametrizado com validações de responsabilidade da classe.
        /// </summary>
        /// <param name="descricao">Descrição da localização</param>
        private Localizacao(String descricao, Boolean ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Descricao must have at least one character. Validation runs only here, so it happens
            // at Build and not in ComDescricao.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            Descricao = descricao;
            AdicionarInformacaoPesquisa();
        }

        public virtual void AdicionarInformacaoPesquisa()
        {
            // An empty separator array makes String.Split break on whitespace, so "Sala Norte"
            // yields "Sala" and "Norte" as search terms.
            AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));
        }

        public virtual void RecriarInformacaoPesquisa()
        {
            // The clear runs before the re-add so that the search information is rebuilt only from
            // the current Descricao.
            LimparInformacoesPesquisa();
            AdicionarInformacaoPesquisa();
        }

        public virtual String Descricao
        {
            get;
            protected set;
        }

        public static Localizacao Criar()
        {
            return new Localizacao();
        }

        public virtual Localizacao ComId(String id)
        {
            ObjectId idConvertido;
            // The TryParse result is ignored, so Id gets whatever value is left in the out
            // variable even when the text does not parse.
            ObjectId.TryParse(id, out idConvertido);
            Id = idConvertido;
            return this;
        }

        public virtual Localizacao ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        public virtual Localizacao ComAtivo(Boolean ativo)
        {
            Ativo = ativo;
            return this;
        }

        public virtual Localizacao ComDescricao(String descricao)
        {
            // This only stores the value, with no validation and no search update; those happen
            // when Build creates the new instance.
            Descricao = descricao;
            return this;
        }

        public virtual Localizacao Build()
        {
            // This returns a new object, so the builder instance it was called on stays
            // unvalidated and should not be used as the entity.
            return new Localizacao(Descricao, Ativo, Versao, Id);
        }
    }
}
